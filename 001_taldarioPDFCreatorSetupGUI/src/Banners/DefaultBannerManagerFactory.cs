/*
 * Ignores the language argument and returns a new BannerManagerDefault on every call, with no
 * caching.
 */
using taldario.Banners;

namespace taldario.PDFCreator.Setup.GUI.Banners
{
    public class DefaultBannerManagerFactory : IBannerManagerFactory
    {
        public IBannerManager BuildBannerManager(string language)
        {
            return new BannerManagerDefault();
        }
    }
}
