using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.Shared.Translations
{
    public interface ITranslationHelper
    {
        Language CurrentLanguage { get; }

        /// <summary>
        /// Switches to the language given by its two-letter code or its name.
        /// </summary>
        void SetLanguage(string language);

        IEnumerable<Language> GetAvailableLanguages();
    }
}
