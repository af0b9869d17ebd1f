/*
 * Plain record holding a feature's name, identifier and description, each starting empty.
 */
namespace ProjectConstants
{
    public class FeatureConstant
    {
        public string Name = "";
        public string Id = "";
        public string Description = "";
    }
}
