// Stand-in for Banners' IBannerManager: loads banners and picks one for a slot.
using System.Threading.Tasks;

namespace taldario.Banners
{
    public interface IBannerManager
    {
        Task LoadBanners();

        Task<IBanner> GetRandomBanner(string slot);
    }
}
