/*
 * Code-behind with no logic beyond loading the view's XAML markup.
 */
using System.Windows.Controls;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    public partial class CheckRunningAppsView : UserControl
    {
        public CheckRunningAppsView()
        {
            InitializeComponent();
        }
    }
}
