/*
 * Wraps an MSI setup: it starts an install from a parameter string and reports progress, the
 * current action, the error code and the log file.
 */
using System;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public interface IWixSharpSetup
    {
        bool IsCurrentlyInstalled { get; set; }
        string CurrentActionName { get; }
        int ProgressCurrentPosition { get; }
        string ProductVersion { get; }
        string LogFile { get; }
        int MsiErrorCode { get; }
        int ProgressTotal { get; }
        void StartInstall(string msiParams);
        void InitSetup();

        /// <summary>
        /// All three events are plain EventHandler events with no payload, so handlers have to read
        /// the properties above to learn the progress, the action name or the error code.
        /// </summary>
        event EventHandler ActionStarted;
        event EventHandler ProgressChanged;
        event EventHandler SetupComplete;
    }
}
