// Stand-in for Banners' DefaultBanner: a banner built into the program, given to the online manager for one slot.
using System;
using System.Windows;

namespace taldario.Banners
{
    public class DefaultBanner
    {
        private readonly Func<BannerDefinition, UIElement> _createView;

        /// <summary>
        /// createView builds the banner's element from the definition, e.g. d => new SomeBannerControl(d).
        /// </summary>
        public DefaultBanner(BannerDefinition definition, Func<BannerDefinition, UIElement> createView)
        {
            Definition = definition;
            _createView = createView;
        }

        public BannerDefinition Definition { get; }

        internal IBanner CreateBanner()
        {
            return new InlineBanner(new Lazy<UIElement>(() => _createView(Definition)));
        }
    }
}
