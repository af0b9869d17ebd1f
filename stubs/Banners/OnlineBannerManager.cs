// Stand-in for Banners' online manager: makes no network call and serves the default banners it was given for a slot.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace taldario.Banners
{
    internal class OnlineBannerManager : IBannerManager
    {
        private readonly IList<DefaultBanner> _defaultBanners;

        public OnlineBannerManager(IList<DefaultBanner> defaultBanners)
        {
            _defaultBanners = defaultBanners;
        }

        public Task LoadBanners()
        {
            return Task.CompletedTask;
        }

        public Task<IBanner> GetRandomBanner(string slot)
        {
            var candidates = _defaultBanners.Where(b => b.Definition.Slot == slot).ToList();
            if (candidates.Count == 0)
                return Task.FromResult<IBanner>(null);

            return Task.FromResult(candidates[Random.Shared.Next(candidates.Count)].CreateBanner());
        }
    }
}
