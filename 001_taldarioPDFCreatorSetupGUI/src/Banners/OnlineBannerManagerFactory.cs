/*
 * Builds one online banner manager per language and keeps it in a dictionary, so repeat calls for
 * the same language return the same instance. Each manager gets banner options built from the
 * setup product name, a three-digit version string, the language, an API base address, a cache
 * directory, a cache time and the tracking parameters. It also gets usage-statistics options that
 * reuse the product name and version. The constructor fixes one randomly named cache directory
 * under the current working directory for the factory's whole lifetime.
 */
using taldario.Banners;
using taldario.Banners.Helper;
using taldario.PDFCreator.Setup.Shared.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using taldario.UsageStatistics;

namespace taldario.PDFCreator.Setup.GUI.Banners
{
    public class OnlineBannerManagerFactory : IBannerManagerFactory
    {
        private readonly IDictionary<string, IBannerManager> _bannerManagers = new Dictionary<string, IBannerManager>();
        private readonly IList<DefaultBanner> _defaultBanners;
        private readonly IDictionary<string, string> _trackingParameters;
        private readonly IPDFCreatorVersionHelper _versionHelper;
        private readonly IWindowHandleProvider _windowHandleProvider;
        private readonly string _cacheDirectory;

        public OnlineBannerManagerFactory(IList<DefaultBanner> defaultBanners, IDictionary<string, string> trackingParameters,
            IPDFCreatorVersionHelper versionHelper, IWindowHandleProvider windowHandleProvider)
        {
            _defaultBanners = defaultBanners;
            _trackingParameters = trackingParameters;
            _versionHelper = versionHelper;
            _windowHandleProvider = windowHandleProvider;

            // GetRandomFileName yields a new random name for each factory instance, so two
            // instances never share a banner cache folder.
            _cacheDirectory = Path.Combine(Environment.CurrentDirectory, "banners-" + Path.GetRandomFileName());
        }

        public IBannerManager BuildBannerManager(string language)
        {
            // On a hit the stored manager is returned as is, so staging detection and option
            // building run only once per language.
            if (_bannerManagers.ContainsKey(language))
                return _bannerManagers[language];

            var cacheDir = _cacheDirectory;
            var apiBaseUrl = "https://banners.example/pdfcreator/banners/v1";
            TimeSpan cacheTime = TimeSpan.FromMinutes(1);

            // Staging server for testing
            if (Environment.CommandLine.IndexOf("/Banners=staging", StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                // Staging gets its own folder with a "-staging" suffix and a zero cache time, so
                // its banners stay apart from the one-minute production cache.
                cacheDir += "-staging";
                apiBaseUrl = "https://banners.example/pdfcreator/banners-staging/v1";
                cacheTime = TimeSpan.Zero;
            }

            var bannerOptions = new BannerOptions("pdfcreator_setup", _versionHelper.FormatWithThreeDigits(), language,
                apiBaseUrl, cacheDir, cacheTime, _trackingParameters);

            var usageStatisticsOptions = new UsageStatisticsOptions("https://stats.example/event/api/v1/single/",
                bannerOptions.ProductName, bannerOptions.Version);

            var bannerManager = BannerManagerFactory.BuildOnlineBannerManager(bannerOptions, usageStatisticsOptions, _windowHandleProvider, _defaultBanners);

            _bannerManagers[language] = bannerManager;

            return bannerManager;
        }
    }
}
