using System;
using System.Threading.Tasks;
using System.Windows;
using taldario.Obsidian.Interaction;
using taldario.Obsidian.Interaction.DialogInteractions;
using taldario.PDFCreator.Setup.GUI.Interactions;
using taldario.PDFCreator.Setup.GUI.ViewModels;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    /// <summary>
    /// Maps each interaction to the view that shows it. The main window shows these views in its
    /// overlay; ShowModal (the InteractionInvoker's handler) shows them in a small modal window.
    /// </summary>
    public class InteractionViewFactory
    {
        private readonly MessageViewModel _messageViewModel;
        private readonly ProxySettingsViewModel _proxySettingsViewModel;
        private readonly MarkdownViewModel _markdownViewModel;
        private readonly UpdateDownloadViewModel _updateDownloadViewModel;

        public InteractionViewFactory(MessageViewModel messageViewModel, ProxySettingsViewModel proxySettingsViewModel,
            MarkdownViewModel markdownViewModel, UpdateDownloadViewModel updateDownloadViewModel)
        {
            _messageViewModel = messageViewModel;
            _proxySettingsViewModel = proxySettingsViewModel;
            _markdownViewModel = markdownViewModel;
            _updateDownloadViewModel = updateDownloadViewModel;
        }

        /// <summary>
        /// Hands the interaction to its view model and returns the view, the view model's title and a
        /// task that completes when the view model finishes the interaction. The folder dialog has no
        /// view: it is shown here and the returned view is null.
        /// </summary>
        public (FrameworkElement View, string Title, Task Finished) CreateView(IInteraction interaction)
        {
            switch (interaction)
            {
                case MessageInteraction message:
                    return Show(_messageViewModel, message, () => new MessageView(_messageViewModel));
                case ProxySettingsInteraction proxySettings:
                    return Show(_proxySettingsViewModel, proxySettings, () => new ProxySettingsView(_proxySettingsViewModel));
                case ShowMarkdownInteraction markdown:
                    return Show(_markdownViewModel, markdown, () => new MarkdownView(_markdownViewModel));
                case UpdateDownloadInteraction updateDownload:
                    return Show(_updateDownloadViewModel, updateDownload, () => new UpdateDownloadView(_updateDownloadViewModel));
                case FolderBrowserInteraction folderBrowser:
                    ShowFolderBrowser(folderBrowser);
                    return (null, "", Task.CompletedTask);
                default:
                    throw new NotSupportedException("There is no view for " + interaction.GetType().Name);
            }
        }

        /// <summary>
        /// Shows the interaction in a modal window that closes when the interaction is finished. Closing
        /// the window by hand leaves the interaction's default answer.
        /// </summary>
        public void ShowModal(IInteraction interaction)
        {
            var (view, title, finished) = CreateView(interaction);
            if (view == null)
                return;

            var window = new Window
            {
                Title = title,
                Content = view,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            window.Loaded += async (sender, args) =>
            {
                await finished;
                window.Close();
            };
            window.ShowDialog();
        }

        /// <summary>
        /// The view model gets the interaction before the view is built, so the view's bindings read it.
        /// </summary>
        private static (FrameworkElement, string, Task) Show<T>(InteractionAwareViewModelBase<T> viewModel, T interaction,
            Func<FrameworkElement> createView) where T : class, IInteraction
        {
            var finished = viewModel.HandleInteraction(interaction);
            return (createView(), viewModel.Title, finished);
        }

        private static void ShowFolderBrowser(FolderBrowserInteraction interaction)
        {
            using var dialog = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = interaction.Description,
                SelectedPath = interaction.SelectedPath
            };
            interaction.Success = dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            if (interaction.Success)
                interaction.SelectedPath = dialog.SelectedPath;
        }
    }
}
