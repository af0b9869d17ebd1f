// Stand-in for Banners' IWindowHandleProvider: knows the setup's main window and brings it back.
using System;

namespace taldario.Banners.Helper
{
    public interface IWindowHandleProvider
    {
        /// <summary>
        /// Set by the main window once it has a handle.
        /// </summary>
        IntPtr MainWindowHandle { get; set; }

        void UnHideMainWindow();
    }
}
