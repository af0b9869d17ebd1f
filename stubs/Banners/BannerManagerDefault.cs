// Stand-in for Banners' default manager: it has no banner for any slot.
using System.Threading.Tasks;

namespace taldario.Banners
{
    public class BannerManagerDefault : IBannerManager
    {
        public Task LoadBanners()
        {
            return Task.CompletedTask;
        }

        public Task<IBanner> GetRandomBanner(string slot)
        {
            return Task.FromResult<IBanner>(null);
        }
    }
}
