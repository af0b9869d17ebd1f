/*
 * Wraps one attribute string in an immutable object, set once through the constructor.
 */
namespace ProjectConstants
{
    public class FeatureAttribute
    {
        public FeatureAttribute(string attributeString)
        {
            AttributeString = attributeString;
        }

        public string AttributeString { get; }
    }
}
