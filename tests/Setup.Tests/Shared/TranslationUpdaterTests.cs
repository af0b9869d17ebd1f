/*
 * Checks TranslationUpdater and TranslationHelper. Registered view models get a fresh translation
 * whenever the language changes. A language is found by name or by code, and an unknown one falls
 * back to English.
 */
using System.Linq;
using taldario.PDFCreator.Setup.Shared.Translations;
using Translatable;
using Xunit;

namespace Setup.Tests.Shared
{
    public class TranslationUpdaterTests
    {
        /// <summary>
        /// Counts every assignment to Translation, so the test can see how often the updater set
        /// it.
        /// </summary>
        private class ViewModel : ITranslatableViewModel<ActivationTranslation>
        {
            public int TranslationSets { get; private set; }
            private ActivationTranslation _translation;

            public ActivationTranslation Translation
            {
                get => _translation;
                set
                {
                    _translation = value;
                    TranslationSets++;
                }
            }
        }

        private readonly TranslationUpdater _updater = new TranslationUpdater(new TranslationFactory());

        [Fact]
        public void SetLanguage_ResetsTheRegisteredViewModels()
        {
            var helper = new TranslationHelper(_updater);
            var viewModel = new ViewModel();
            var changes = 0;
            _updater.TranslationChanged += (sender, args) => changes++;

            _updater.RegisterAndSetTranslation(viewModel);
            var first = viewModel.Translation;
            // The change replaces the translation object and raises TranslationChanged once. The
            // text stays English because German has no setup texts here.
            helper.SetLanguage("de");

            Assert.Equal(2, viewModel.TranslationSets);
            Assert.NotSame(first, viewModel.Translation);
            Assert.Equal("Please enter your license key.", viewModel.Translation.PleaseEnterLicenseKey);
            Assert.Equal(1, changes);
        }

        [Theory]
        [InlineData("Deutsch", "de", false)]
        [InlineData("xx", "en", true)]
        public void SetLanguage_SwitchesTheCurrentLanguage(string language, string iso2, bool hasSetupTexts)
        {
            var helper = new TranslationHelper(_updater);

            helper.SetLanguage(language);

            Assert.Equal(iso2, helper.CurrentLanguage.Iso2);
            Assert.Equal(hasSetupTexts, helper.CurrentLanguage.IsAvailable);
            // Whichever language is chosen, English is the only one listed as available.
            Assert.Equal(new[] { "en" }, helper.GetAvailableLanguages().Where(l => l.IsAvailable).Select(l => l.Iso2));
        }
    }
}
