// Stand-in for the Windows Installer session (Microsoft.Deployment.WindowsInstaller): a property bag with features.
using System.Collections.Generic;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>
    /// Property names are case-sensitive; a property that was never set reads as an empty string.
    /// </summary>
    public class Session
    {
        private readonly Dictionary<string, string> _properties = new Dictionary<string, string>();

        public string this[string property]
        {
            get { return _properties.TryGetValue(property, out var value) ? value : ""; }
            set { _properties[property] = value; }
        }

        public List<FeatureInfo> Features { get; } = new List<FeatureInfo>();
    }

    public class FeatureInfo
    {
        public string Name { get; set; }

        public InstallState CurrentState { get; set; }
    }
}
