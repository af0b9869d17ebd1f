namespace taldario.PDFCreator.Setup.GUI.Views
{
    /// <summary>
    /// Interaction logic for ServiceConfigView.xaml
    /// </summary>
    public partial class ServiceConfigView
    {
        public ServiceConfigView()
        {
            InitializeComponent();
        }
    }
}
