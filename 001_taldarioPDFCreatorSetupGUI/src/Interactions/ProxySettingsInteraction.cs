/*
 * Carries the proxy address and credentials into the proxy dialog and back; Success starts false
 * and is set when the dialog finishes.
 */
using taldario.Obsidian.Interaction;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

public class ProxySettingsInteraction : IInteraction
{
    public bool Success { get; set; }

    public string Address { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }

    public ProxySettingsInteraction(string address, string userName, string password)
    {
        Address = address;
        Username = userName;
        Password = password;
        Success = false;
    }
}
