/*
 * Default button captions for the message dialog. The underscore marks the WPF access key, and the
 * attributes give translators a context and the key letter to keep.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

public class MessageViewTranslation : ITranslatable
{
    /// <summary>
    /// Every caption shares the ButtonText context, so translators see them grouped as button
    /// labels.
    /// </summary>
    [Context("ButtonText")]
    [TranslatorComment("Text for the Cancel button. Please use _c as accelerator key.")]
    public string Cancel { get; private set; } = "_Cancel";

    [Context("ButtonText")]
    [TranslatorComment("Text for the More Information button. Please use _m as accelerator key.")]
    public string MoreInfo { get; private set; } = "_More information";

    [Context("ButtonText")]
    [TranslatorComment("Text for the No button. Please use _n as accelerator key.")]
    public string No { get; private set; } = "_No";

    [Context("ButtonText")]
    [TranslatorComment("Text for the Ok button. Please use _o as accelerator key.")]
    public string Ok { get; private set; } = "_OK";

    [Context("ButtonText")]
    [TranslatorComment("Text for the Retry button. Please use _r as accelerator key.")]
    public string Retry { get; private set; } = "_Retry";

    [Context("ButtonText")]
    [TranslatorComment("Text for the Yes button. Please use _y as accelerator key.")]
    public string Yes { get; private set; } = "_Yes";
}
