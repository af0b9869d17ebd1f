/*
 * Keeps the current setup language and lists the known languages. Choosing a language stores it
 * and then tells the translation updater to refresh. The list includes languages marked
 * unavailable, and SetLanguage accepts those too.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace taldario.PDFCreator.Setup.Shared.Translations
{
    /// <summary>
    /// The languages of the setup. There are no translation files, so English is the only language with setup texts.
    /// </summary>
    public class TranslationHelper : ITranslationHelper
    {
        private static readonly Language English = new Language("en", "English", "English", true);

        /// <summary>
        /// GetAvailableLanguages returns this exact array, unavailable entries included, so callers
        /// see IsAvailable to tell them apart.
        /// </summary>
        private static readonly Language[] Languages =
        {
            English,
            new Language("de", "German", "Deutsch", false),
            new Language("fr", "French", "Français", false),
            new Language("es", "Spanish", "Español", false),
            new Language("it", "Italian", "Italiano", false),
            new Language("nl", "Dutch", "Nederlands", false),
            new Language("pl", "Polish", "Polski", false),
            new Language("pt", "Portuguese", "Português", false)
        };

        private readonly TranslationUpdater _translationUpdater;

        public TranslationHelper(TranslationUpdater translationUpdater)
        {
            _translationUpdater = translationUpdater;
        }

        /// <summary>
        /// Starts as English, so CurrentLanguage is never null before the first SetLanguage.
        /// </summary>
        public Language CurrentLanguage { get; private set; } = English;

        public IEnumerable<Language> GetAvailableLanguages()
        {
            return Languages;
        }

        /// <summary>
        /// An unknown language falls back to English.
        /// </summary>
        public void SetLanguage(string language)
        {
            // Matches the code, the English name or the native name, ignoring case. 'DE', 'german'
            // and 'Deutsch' all select German, while null or an unknown name gives English.
            CurrentLanguage = Languages.FirstOrDefault(l => Matches(l, language)) ?? English;
            // Runs on every call, even when the language has not changed.
            _translationUpdater.Update();
        }

        private static bool Matches(Language language, string name)
        {
            return new[] { language.Iso2, language.CommonName, language.NativeName }
                .Any(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
