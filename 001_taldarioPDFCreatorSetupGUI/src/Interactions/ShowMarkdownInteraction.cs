/*
 * Interaction object that carries only a settable Markdown text string.
 */
using taldario.Obsidian.Interaction;

namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    public class ShowMarkdownInteraction : IInteraction
    {
        public string Markdown { get; set; }
    }
}
