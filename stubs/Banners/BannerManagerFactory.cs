// Stand-in for Banners' factory: the "online" manager serves only the default banners (no network).
using System.Collections.Generic;
using taldario.Banners.Helper;
using taldario.UsageStatistics;

namespace taldario.Banners
{
    public static class BannerManagerFactory
    {
        public static IBannerManager BuildOnlineBannerManager(BannerOptions bannerOptions,
            UsageStatisticsOptions usageStatisticsOptions, IWindowHandleProvider windowHandleProvider,
            IList<DefaultBanner> defaultBanners)
        {
            return new OnlineBannerManager(defaultBanners);
        }
    }
}
