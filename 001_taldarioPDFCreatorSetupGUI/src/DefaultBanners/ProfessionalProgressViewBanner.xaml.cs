/*
 * Progress view banner: the definition-based constructor hands the banner's link to the button as
 * its command parameter, and the parameterless one leaves it unset.
 */
using System.Windows.Controls;
using taldario.Banners;

namespace taldario.PDFCreator.Setup.GUI.DefaultBanners
{
    public partial class ProfessionalProgressViewBanner : UserControl
    {
        public ProfessionalProgressViewBanner()
        {
            InitializeComponent();
        }

        public ProfessionalProgressViewBanner(BannerDefinition bannerDefinition)
        {
            InitializeComponent();
            Button.CommandParameter = bannerDefinition.Link;
        }
    }
}
