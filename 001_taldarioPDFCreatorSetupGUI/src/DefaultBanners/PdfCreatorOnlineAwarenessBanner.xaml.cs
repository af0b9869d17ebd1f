/*
 * Banner view whose button gets the banner definition's link as its command parameter; the
 * parameterless constructor leaves that parameter unset.
 */
using System.Windows.Controls;
using taldario.Banners;

namespace taldario.PDFCreator.Setup.GUI.DefaultBanners
{
    public partial class PdfCreatorOnlineAwarenessBanner : UserControl
    {
        public PdfCreatorOnlineAwarenessBanner()
        {
            InitializeComponent();
        }

        public PdfCreatorOnlineAwarenessBanner(BannerDefinition bannerDefinition)
        {
            InitializeComponent();
            Button.CommandParameter = bannerDefinition.Link;
        }
    }
}
