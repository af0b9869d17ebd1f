/*
 * Holds an install identifier, storing the given Guid in its string form.
 */
using System;

namespace taldario.PDFCreator.Setup.GUI.Installer
{
    public class InstallProperties
    {
        public InstallProperties(Guid installId)
        {
            InstallId = installId.ToString();
        }

        public string InstallId { get; }
    }
}
