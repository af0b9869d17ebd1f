/*
 * Window that hosts an interaction request and empties its OverlayActionTrigger's actions on
 * unload.
 */
using MahApps.Metro.Controls;
using taldario.Obsidian.Trigger;
using System.Windows;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class InteractionHostWindow : MetroWindow
    {
        public IInteractionRequest InteractionRequest { get; }

        public InteractionHostWindow(IInteractionRequest interactionRequest)
        {
            // Set before InitializeComponent because the property raises no change notification,
            // so anything in the markup that reads it during initialization finds it set.
            InteractionRequest = interactionRequest;
            InitializeComponent();
        }

        private void InteractionHostWindow_OnUnloaded(object sender, RoutedEventArgs e)
        {
            OverlayActionTrigger.Actions.Clear();
        }
    }
}
