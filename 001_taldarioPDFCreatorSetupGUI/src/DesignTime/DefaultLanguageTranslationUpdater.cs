/*
 * Translation updater that registers nothing. Each view model simply gets a new
 * default-constructed translation, this class never raises the change event, and Clear does
 * nothing.
 */
using taldario.PDFCreator.Setup.Shared.Translations;
using System;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    public class DefaultLanguageTranslationUpdater : ITranslationUpdater
    {
        public void RegisterAndSetTranslation<T>(ITranslatableViewModel<T> model) where T : ITranslatable, new()
        {
            model.Translation = new T();
        }

        public event EventHandler TranslationChanged;

        public void Clear()
        {
        }
    }
}
