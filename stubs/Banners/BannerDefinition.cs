// Stand-in for Banners' BannerDefinition: the slot a banner is for and the link it opens.
namespace taldario.Banners
{
    public class BannerDefinition
    {
        public BannerDefinition(string slot, string link)
        {
            Slot = slot;
            Link = link;
        }

        public string Slot { get; }

        public string Link { get; }
    }
}
