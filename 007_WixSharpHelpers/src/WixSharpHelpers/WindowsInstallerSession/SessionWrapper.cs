/*
 * Wraps a Windows Installer Session behind ISessionWrapper so callers such as
 * SessionPropertiesWrapper can read properties, the upgrade state and installed features, and can
 * set properties through an indexer that checks its arguments.
 */
namespace WixSharpHelpers.WindowsInstallerSession;

using Microsoft.Deployment.WindowsInstaller;
using System.Collections.Generic;
using System.Linq;
using WixSharp;

public class SessionWrapper : ISessionWrapper
{
    private readonly Session _session;

    public SessionWrapper(Session session)
    {
        _session = session;
    }

    public string Property(string propertyName)
    {
        return _session.Property(propertyName);
    }

    public bool IsUpgrading()
    {
        return _session.IsUpgrading();
    }

    public IList<string> GetInstalledFeatures()
    {
        try
        {
            // Only features whose current state is Local count; any exception while reading the
            // features gives an empty list instead.
            return (from f in _session.Features where f.CurrentState == InstallState.Local select f.Name).ToList();
        }
        catch
        {
            return new List<string>();
        }
    }

    public string this[string property]
    {
        get
        {
            // Both null and empty names throw ArgumentNullException.
            if (string.IsNullOrEmpty(property))
                throw new System.ArgumentNullException(nameof(property));

            return Property(property);
        }
        set
        {
            if (string.IsNullOrEmpty(property))
                throw new System.ArgumentNullException(nameof(property));

            // A null value is stored as an empty string.
            if (value == null)
                value = string.Empty;

            _session[property] = value;
        }
    }
}
