/*
 * Parameterless message view model for the designer, built with the default-language translation
 * updater.
 */
using taldario.PDFCreator.Setup.GUI.DesignTime;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

public class DesignTimeMessageViewModel : MessageViewModel
{
    public DesignTimeMessageViewModel() : base(new DefaultLanguageTranslationUpdater())
    {
    }
}
