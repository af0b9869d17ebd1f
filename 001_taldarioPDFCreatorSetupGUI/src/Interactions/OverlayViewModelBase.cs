/*
 * Base for overlay view models that pairs an interaction type with a translation class that has a
 * parameterless constructor.
 */
using taldario.Obsidian.Interaction;
using taldario.PDFCreator.Setup.Shared.Translations;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

public abstract class OverlayViewModelBase<TInteraction, TTranslatable> : InteractionAwareViewModelBase<TInteraction>,
    ITranslatableViewModel<TTranslatable>
    where TInteraction : class, IInteraction
    where TTranslatable : ITranslatable, new()
{
    private TTranslatable _translation;

    protected OverlayViewModelBase(ITranslationUpdater translationUpdater)
    {
        // Hands this view model to the updater during construction, before any derived constructor
        // body runs.
        translationUpdater.RegisterAndSetTranslation(this);
    }

    public TTranslatable Translation
    {
        get => _translation;
        // Each new translation raises a change notification first and then calls
        // OnTranslationChanged.
        set
        {
            _translation = value;

            RaisePropertyChanged(nameof(Translation));

            OnTranslationChanged();
        }
    }

    /// <summary>
    /// Empty hook that derived classes can override to react after a new translation has been set.
    /// </summary>
    protected virtual void OnTranslationChanged()
    {
    }
}
