using System;
using System.Collections.Generic;
using Translatable;

namespace taldario.PDFCreator.Setup.Shared.Translations
{
    public class TranslationUpdater : ITranslationUpdater
    {
        private readonly ITranslationFactory _translationFactory;
        private readonly List<Action> _translationSetters = new List<Action>();

        public TranslationUpdater(ITranslationFactory translationFactory)
        {
            _translationFactory = translationFactory;
        }

        public event EventHandler TranslationChanged;

        public void RegisterAndSetTranslation<T>(ITranslatableViewModel<T> model) where T : ITranslatable, new()
        {
            Action setTranslation = () => model.Translation = _translationFactory.CreateTranslation<T>();
            _translationSetters.Add(setTranslation);
            setTranslation();
        }

        /// <summary>
        /// Gives every registered view model a new translation, e.g. after the language changed.
        /// </summary>
        public void Update()
        {
            foreach (var setTranslation in _translationSetters)
                setTranslation();

            TranslationChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
