/*
 * Declares sending an install check from static and runtime properties, a campaign, exit status,
 * exit reason and setup duration.
 */
using taldario.PDFCreator.Setup.Shared.Helper;
using System;

namespace taldario.PDFCreator.Setup.Shared.Interfaces
{
    public interface IInstallCheck
    {
        InstallCheckResult RunInstallCheck(InstallCheckProperties installCheckProperties,
            SetupRuntimeProperties setupRuntimeProperties, string campaign, InstallCheck.ExitStatus exitStatus,
            InstallCheck.ExitReason exitReason, TimeSpan setupDuration);
    }
}
