using System;
using Translatable;

namespace taldario.PDFCreator.Setup.Shared.Translations
{
    public interface ITranslationUpdater
    {
        /// <summary>
        /// Sets the translation of the current language on the view model now and again on every language change.
        /// </summary>
        void RegisterAndSetTranslation<T>(ITranslatableViewModel<T> model) where T : ITranslatable, new();

        event EventHandler TranslationChanged;
    }
}
