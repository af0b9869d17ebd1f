/*
 * Builds an IBannerManager for a given language string, so each language gets its own manager.
 */
using taldario.Banners;

namespace taldario.PDFCreator.Setup.GUI.Banners
{
    public interface IBannerManagerFactory
    {
        IBannerManager BuildBannerManager(string language);
    }
}
