using System;

namespace WixSharpHelpers;

public interface IMsiHelper
{
    /// <summary>
    /// Null when no product with this upgrade code is installed.
    /// </summary>
    Version GetInstalledVersion(Guid upgradeCodeGuid);
}
