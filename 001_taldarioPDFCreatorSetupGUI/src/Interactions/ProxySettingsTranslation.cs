/*
 * Default texts for the proxy settings dialog: the field labels, the title and two button captions
 * with underscore access keys.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

public class ProxySettingsTranslation : ITranslatable
{
    /// <summary>
    /// The labels are plain strings without access keys, unlike the two button captions.
    /// </summary>
    public string AddressLabel { get; private set; } = "Address:";

    [Context("ButtonText")]
    [TranslatorComment("Text for the button that saves the proxy settings. Please use _a as accelerator key.")]
    public string Apply { get; private set; } = "_Apply";

    public string PasswordLabel { get; private set; } = "Password:";

    public string ProxySettings { get; private set; } = "Proxy Settings";

    [Context("ButtonText")]
    [TranslatorComment("Text for the button that discards the proxy settings. Please use _r as accelerator key.")]
    public string Remove { get; private set; } = "_Remove";
    public string UsernameLabel { get; private set; } = "Username:";
}
