/*
 * Contract for building a banner manager for a given language.
 */
using taldario.Banners;

namespace taldario.PDFCreator.Setup.GUI.Banners
{
    public interface IBannerManagerFactory
    {
        IBannerManager BuildBannerManager(string language);
    }
}
