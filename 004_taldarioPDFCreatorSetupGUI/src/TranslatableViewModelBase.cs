/*
 * Base for view models whose Translation can be swapped at runtime; the constructor registers the
 * instance with an ITranslationUpdater.
 */
using taldario.PDFCreator.Setup.Shared.Translations;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI
{
    public abstract class TranslatableViewModelBase<T> : ViewModelBase, ITranslatableViewModel<T> where T : ITranslatable, new()
    {
        private T _translation;

        public T Translation
        {
            get => _translation;
            // Every assignment, even of the same object, raises PropertyChanged and then calls
            // OnTranslationChanged.
            set
            {
                _translation = value;
                RaisePropertyChanged(nameof(Translation));
                OnTranslationChanged();
            }
        }

        protected virtual void OnTranslationChanged() { }

        protected TranslatableViewModelBase(ITranslationUpdater translationUpdater)
        {
            // If the updater assigns Translation during this call, overrides of
            // OnTranslationChanged run before the derived constructor body.
            translationUpdater.RegisterAndSetTranslation(this);
        }
    }
}
