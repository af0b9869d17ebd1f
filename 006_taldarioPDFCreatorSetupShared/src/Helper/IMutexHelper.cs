using System;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IMutexHelper
    {
        /// <summary>
        /// True when the named mutex exists and another thread or process holds it.
        /// </summary>
        bool ExistsInOtherThread(string mutexName);

        /// <summary>
        /// Waits until the named mutex is free or the timeout ends; true when it is free.
        /// </summary>
        bool WaitForMutex(string mutexName, TimeSpan timeout);
    }
}
