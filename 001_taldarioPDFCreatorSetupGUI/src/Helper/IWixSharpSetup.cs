using System;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    /// <summary>
    ///     The management for setup. This interface should encapsulate WixSharp entirely.
    /// </summary>
    public interface IWixSharpSetup
    {
        // True if there is currently an installation on the machine
        bool IsCurrentlyInstalled { get; set; }
        string CurrentActionName { get; }
        /// <summary>
        /// Progress is ProgressCurrentPosition out of ProgressTotal; for example, 250 of 1000 is 25
        /// percent.
        /// </summary>
        int ProgressCurrentPosition { get; }
        string ProductVersion { get; }

        string LogFile { get; }

        /// <summary>
        /// Describes the install result only after SetupComplete has fired.
        /// </summary>
        int MsiErrorCode { get; }

        /// <summary>
        ///     Starts the installation asynchronously, e.g. returns immediately and reports via events
        /// </summary>
        void StartInstall(string msiParams);

        void InitSetup();

        int ProgressTotal { get; }

        event EventHandler ActionStarted;
        event EventHandler ProgressChanged;
        event EventHandler SetupComplete;
    }
}
