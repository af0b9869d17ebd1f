/*
 * Declares a check runner with two Run overloads that differ only in whether the installed
 * Architect version arrives as a string or a Version. Both also take proxy, mode, features, exit
 * details and start time, and return a bool.
 */
using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IInstallCheckHelper
    {
        bool Run(InstallCheckProperties installCheckProperties, string alreadyInstalledArchitectVersionString, ProxySettings proxySettings, SetupMode setupMode, IList<string> features, InstallCheck.ExitStatus exitStatus, InstallCheck.ExitReason exitReason, DateTime setupStartTime);

        bool Run(InstallCheckProperties installCheckProperties, Version alreadyInstalledArchitectVersion, ProxySettings proxySettings, SetupMode setupMode, IList<string> features, InstallCheck.ExitStatus exitStatus, InstallCheck.ExitReason exitReason, DateTime setupStartTime);
    }
}
