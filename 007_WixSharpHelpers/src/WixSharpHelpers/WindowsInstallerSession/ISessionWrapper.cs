namespace WixSharpHelpers.WindowsInstallerSession;

using System.Collections.Generic;

public interface ISessionWrapper
{
    string Property(string propertyName);

    bool IsUpgrading();

    IList<string> GetInstalledFeatures();
}
