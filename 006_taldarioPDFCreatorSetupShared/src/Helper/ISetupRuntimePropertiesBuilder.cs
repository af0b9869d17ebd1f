/*
 * Declares building a SetupRuntimeProperties from an installed version, proxy settings, setup mode
 * and feature names.
 */
using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface ISetupRuntimePropertiesBuilder
    {
        SetupRuntimeProperties BuildSetupRuntimeProperties(Version alreadyInstalledPdfArchitectVersion, ProxySettings proxySettings, SetupMode setupMode, IList<string> features);
    }


}
