using taldario.PDFCreator.Setup.Shared.Translations;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI
{
    public abstract class TranslatableViewModelBase<T> : ViewModelBase, ITranslatableViewModel<T>
        where T : ITranslatable, new()
    {
        private T _translation;

        /// <summary>
        /// Every assignment notifies bindings and calls OnTranslationChanged, even when the same
        /// object is set again.
        /// </summary>
        public T Translation
        {
            get { return _translation; }
            set
            {
                _translation = value;
                RaisePropertyChanged(nameof(Translation));
                OnTranslationChanged();
            }
        }

        /// <summary>
        ///     Called when a new translation is set or updated (ViewModelInitialized)
        /// </summary>
        protected virtual void OnTranslationChanged()
        {
        }

        /// <summary>
        /// Registration runs in the base constructor, before the derived constructor body, so an
        /// OnTranslationChanged override must not rely on fields the derived class sets there.
        /// </summary>
        protected TranslatableViewModelBase(ITranslationUpdater translationUpdater)
        {
            // This will automatically set the Translatable component and register the viewModel
            translationUpdater.RegisterAndSetTranslation(this);
        }
    }
}
