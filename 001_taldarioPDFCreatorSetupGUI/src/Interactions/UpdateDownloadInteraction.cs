/*
 * Plain data for an update download dialog: source URL, expected MD5 hash, online version,
 * temporary setup path and result flags, with no logic.
 */
using taldario.Obsidian.Interaction;

namespace taldario.PDFCreator.Setup.GUI.Interactions;

public class UpdateDownloadInteraction : IInteraction
{
    public bool Success { get; set; }
    public string Url { get; set; }
    public string Md5Hash { get; set; }
    public string OnlineVersion { get; set; }
    public string TempSetupPath { get; set; }
    public bool ShowExtendedUpdateHint { get; set; }
}
