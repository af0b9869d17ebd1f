// Stand-in for UsageStatistics' options: where usage events would go; the stand-in sends none.
namespace taldario.UsageStatistics
{
    public class UsageStatisticsOptions
    {
        public UsageStatisticsOptions(string url, string productName, string version)
        {
        }
    }
}
