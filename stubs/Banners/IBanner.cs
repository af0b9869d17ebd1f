// Stand-in for Banners' IBanner: a banner the manager hands out.
namespace taldario.Banners
{
    public interface IBanner
    {
    }
}
