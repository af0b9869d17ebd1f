// Stand-in for Banners' options: the stand-in keeps only the product and version; it calls no banner service.
using System;
using System.Collections.Generic;

namespace taldario.Banners
{
    public class BannerOptions
    {
        public BannerOptions(string productName, string version, string language, string apiBaseUrl, string cacheDirectory,
            TimeSpan cacheTime, IDictionary<string, string> trackingParameters)
        {
            ProductName = productName;
            Version = version;
        }

        public string ProductName { get; }

        public string Version { get; }
    }
}
