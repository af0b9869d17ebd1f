/*
 * Edits a proxy settings interaction in place. The three text properties read and write the
 * interaction directly, and each of the three commands sets Success and closes the dialog.
 */
using System.Windows.Input;
using taldario.Obsidian;
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

public class ProxySettingsViewModel : OverlayViewModelBase<ProxySettingsInteraction, ProxySettingsTranslation>
{
    public ProxySettingsViewModel(ITranslationUpdater translationUpdater) : base(translationUpdater)
    {
        ApplyCommand = new DelegateCommand(ApplyExecute);
        RemoveCommand = new DelegateCommand(RemoveExecute);
        CancelCommand = new DelegateCommand(CancelExecute);
    }

    public override string Title { get; } = "";
    public ICommand ApplyCommand { get; }
    public ICommand RemoveCommand { get; }
    public ICommand CancelCommand { get; }

    /// <summary>
    /// The getters dereference Interaction, so it has to be set before the view reads these
    /// properties.
    /// </summary>
    public string ProxyAddress
    {
        get => Interaction.Address;
        set
        {
            Interaction.Address = value;
            RaisePropertyChanged(nameof(ProxyAddress));
        }
    }

    public string ProxyUsername
    {
        get => Interaction.Username;
        set
        {
            Interaction.Username = value;
            RaisePropertyChanged(nameof(ProxyUsername));
        }
    }

    public string ProxyPassword
    {
        get => Interaction.Password;
        set
        {
            Interaction.Password = value;
            RaisePropertyChanged(nameof(ProxyPassword));
        }
    }

    private void ApplyExecute(object o)
    {
        Interaction.Success = true;
        FinishInteraction();
    }

    private void RemoveExecute(object o)
    {
        // Clearing goes through the properties so the view is notified; the caller then gets
        // Success with all three values empty.
        ProxyAddress = "";
        ProxyUsername = "";
        ProxyPassword = "";
        Interaction.Success = true;
        FinishInteraction();
    }

    private void CancelExecute(object o)
    {
        // Edits were already written into the interaction, so cancelling does not undo them;
        // Success false is what tells the caller to ignore them.
        Interaction.Success = false;
        FinishInteraction();
    }
}
