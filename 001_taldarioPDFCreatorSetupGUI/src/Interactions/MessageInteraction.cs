/*
 * Describes one message dialog request: text, button set and icon go in, and the dialog writes the
 * chosen button back into Response.
 */
using taldario.Obsidian.Interaction;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

public class MessageInteraction : IInteraction
{

    public MessageInteraction(string text, MessageOptions buttons, MessageIcon icon)
    {
        Text = text;
        Buttons = buttons;
        Icon = icon;
    }

    public string Text { get; set; }
    public MessageOptions Buttons { get; set; }
    public MessageIcon Icon { get; set; }
    public MessageResponse Response { get; set; }
}
