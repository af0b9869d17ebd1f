/*
 * String identifiers for the two banner slots, one for setup progress and one for the final
 * screen.
 */
namespace taldario.PDFCreator.Setup.GUI.Banners
{
    public static class BannerSlots
    {
        public const string ProgressSlot = "setup_progress";

        public const string FinalSlot = "setup_final";
    }
}
