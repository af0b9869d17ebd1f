/*
 * Drives a message dialog with up to three buttons whose labels, enablement and meaning depend on
 * the interaction's MessageOptions. When a new interaction arrives, the button texts are taken
 * from the translation and the can-execute state is refreshed. A click maps the button's position
 * to a MessageResponse and finishes the interaction. The middle button is enabled only for
 * YesNoCancel, and the right one for every option except OK.
 */
using taldario.Obsidian;
using taldario.PDFCreator.Setup.Shared.Translations;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

public class MessageViewModel : OverlayViewModelBase<MessageInteraction, MessageViewTranslation>
{
    public MessageViewModel(ITranslationUpdater translationUpdater) : base(translationUpdater)
    {
        LeftButtonCommand = new DelegateCommand(LeftButtonExecute);
        // The middle and right commands have can-execute checks that read Interaction, so they are
        // re-evaluated whenever the interaction changes.
        MiddleButtonCommand = new DelegateCommand(MiddleButtonExecute, MiddleButtonCanExecute);
        RightButtonCommand = new DelegateCommand(RightButtonExecute, RightButtonCanExecute);
        // CancelCommand is separate from the three buttons and always answers Cancel.
        CancelCommand = new DelegateCommand(CancelButtonExecute);
    }

    public override string Title { get; } = "PDFCreator";
    public DelegateCommand CancelCommand { get; }
    public DelegateCommand LeftButtonCommand { get; }
    public DelegateCommand MiddleButtonCommand { get; }
    public DelegateCommand RightButtonCommand { get; }

    public string LeftButtonContent { get; set; }
    public string MiddleButtonContent { get; set; }
    public string RightButtonContent { get; set; }

    private void RightButtonExecute(object obj)
    {
        // The right button means Cancel for every option except YesNo, where it means No; OK has
        // no case because the right button is disabled then.
        switch (Interaction.Buttons)
        {
            case MessageOptions.MoreInfoCancel:
            case MessageOptions.OKCancel:
            case MessageOptions.RetryCancel:
            case MessageOptions.YesNoCancel:
            case MessageOptions.YesCancel:
                Interaction.Response = MessageResponse.Cancel;
                break;
            case MessageOptions.YesNo:
                Interaction.Response = MessageResponse.No;
                break;
        }

        FinishInteraction();
    }

    private void LeftButtonExecute(object obj)
    {
        switch (Interaction.Buttons)
        {
            case MessageOptions.OK:
            case MessageOptions.OKCancel:
                Interaction.Response = MessageResponse.OK;
                break;
            case MessageOptions.MoreInfoCancel:
                Interaction.Response = MessageResponse.MoreInfo;
                break;
            case MessageOptions.RetryCancel:
                Interaction.Response = MessageResponse.Retry;
                break;
            case MessageOptions.YesNoCancel:
            case MessageOptions.YesNo:
            case MessageOptions.YesCancel:
                Interaction.Response = MessageResponse.Yes;
                break;
        }

        FinishInteraction();
    }

    private void MiddleButtonExecute(object obj)
    {
        // For options other than YesNoCancel, the response is left unchanged before finishing.
        if (Interaction.Buttons == MessageOptions.YesNoCancel) Interaction.Response = MessageResponse.No;

        FinishInteraction();
    }

    private bool MiddleButtonCanExecute(object obj)
    {
        // The null-conditional makes this return false while no interaction is set.
        return Interaction?.Buttons == MessageOptions.YesNoCancel;
    }

    private bool RightButtonCanExecute(object obj)
    {
        // While no interaction is set, null differs from OK, so the right button reports itself as
        // enabled.
        return Interaction?.Buttons != MessageOptions.OK;
    }

    protected override void HandleInteractionObjectChanged()
    {
        SetButtonContent(Interaction.Buttons);
        // Bound buttons only re-query their enabled state after these notifications, since the
        // options were swapped with the interaction.
        RightButtonCommand.RaiseCanExecuteChanged();
        MiddleButtonCommand.RaiseCanExecuteChanged();
    }

    /// <summary>
    /// Only the labels that the option uses are assigned, and the others keep their earlier values.
    /// YesNoCancel puts No in the middle and Cancel on the right.
    /// </summary>
    private void SetButtonContent(MessageOptions option)
    {
        switch (option)
        {
            case MessageOptions.MoreInfoCancel:
                LeftButtonContent = Translation.MoreInfo;
                RightButtonContent = Translation.Cancel;
                break;
            case MessageOptions.OK:
                LeftButtonContent = Translation.Ok;
                break;
            case MessageOptions.OKCancel:
                LeftButtonContent = Translation.Ok;
                RightButtonContent = Translation.Cancel;
                break;
            case MessageOptions.RetryCancel:
                LeftButtonContent = Translation.Retry;
                RightButtonContent = Translation.Cancel;
                break;
            case MessageOptions.YesNo:
                LeftButtonContent = Translation.Yes;
                RightButtonContent = Translation.No;
                break;
            case MessageOptions.YesNoCancel:
                LeftButtonContent = Translation.Yes;
                RightButtonContent = Translation.Cancel;
                MiddleButtonContent = Translation.No;
                break;
            case MessageOptions.YesCancel:
                LeftButtonContent = Translation.Yes;
                RightButtonContent = Translation.Cancel;
                break;
        }

        // All three notifications are raised, so every binding refreshes whichever labels the
        // option changed.
        RaisePropertyChanged(nameof(RightButtonContent));
        RaisePropertyChanged(nameof(MiddleButtonContent));
        RaisePropertyChanged(nameof(LeftButtonContent));
    }

    private void CancelButtonExecute(object obj)
    {
        Interaction.Response = MessageResponse.Cancel;
        FinishInteraction();
    }
}
