using System.Windows;
using taldario.PDFCreator.Setup.GUI.ViewModels;

namespace taldario.PDFCreator.Setup.GUI.Views
{
    /// <summary>
    /// Interaction logic for StartView.xaml
    /// </summary>
    public partial class StartView
    {
        public StartView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lets the view model start its loading work (the update check) once the page shows.
        /// </summary>
        private async void StartView_OnLoaded(object sender, RoutedEventArgs e)
        {
            await ((IStartViewModel)DataContext).StartView_OnLoaded();
        }
    }
}
