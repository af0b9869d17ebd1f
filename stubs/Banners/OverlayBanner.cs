// Stand-in for Banners' OverlayBanner: a banner shown by an outside program; the stand-in managers never serve one.
namespace taldario.Banners
{
    public class OverlayBanner : IBanner
    {
        public OverlayBanner(string exePath, string arguments)
        {
            ExePath = exePath;
            Arguments = arguments;
        }

        public string ExePath { get; }

        public string Arguments { get; }
    }
}
