/*
 * Describes an online release through its System.Version, a download URL, a file hash and a
 * mutable list of release infos.
 */
using System;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IPdfCreatorOnlineVersion
    {
        Version Version { get; }
        string DownloadUrl { get; }
        string FileHash { get; }
        List<ReleaseInfo> ReleaseInfos { get; }
    }
}
