using System.Windows;
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Views.UserControls
{
    /// <summary>
    /// Frame of an overlay: a close button (bound to the view model's CancelCommand) above the content.
    /// </summary>
    public partial class OverlayCloseButtonControl : UserControl
    {
        public static readonly DependencyProperty ControlContentProperty =
            DependencyProperty.Register("ControlContent", typeof(UIElement), typeof(OverlayCloseButtonControl));

        public OverlayCloseButtonControl()
        {
            InitializeComponent();
        }

        public UIElement ControlContent
        {
            get { return (UIElement)GetValue(ControlContentProperty); }
            set { SetValue(ControlContentProperty, value); }
        }
    }
}
