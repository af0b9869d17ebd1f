/*
 * Closes running PDFCreator processes when the standby mutex shows one is waiting. It then blocks
 * until that mutex is free or the timeout passes. ShutdownAsync runs the same steps on a
 * thread-pool thread with a ten-second limit.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using ProjectConstants;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    /// <summary>
    /// Asks a PDFCreator that waits in standby to close, and waits until its standby mutex is free.
    /// </summary>
    public class PDFCreatorStandbyHelper : IPDFCreatorStandbyHelper
    {
        private static readonly TimeSpan DefaultTimeout = TimeSpan.FromSeconds(10);
        private readonly IMutexHelper _mutexHelper;

        public PDFCreatorStandbyHelper(IMutexHelper mutexHelper)
        {
            _mutexHelper = mutexHelper;
        }

        public Task ShutdownAsync()
        {
            return Task.Run(() => Shutdown(DefaultTimeout));
        }

        public void Shutdown(TimeSpan timeout)
        {
            var standbyMutex = MutexNames.PdfCreatorStandby.Mutex;
            // If no other thread or process holds the mutex, nothing is in standby and no process
            // is touched.
            if (!_mutexHelper.ExistsInOtherThread(standbyMutex))
                return;

            foreach (var process in Process.GetProcessesByName(ProductStrings.ProductNamePDFCreator))
            {
                using (process)
                    process.CloseMainWindow();
            }

            // The wait's result is ignored, so Shutdown returns normally even if PDFCreator still
            // runs after the timeout.
            _mutexHelper.WaitForMutex(standbyMutex, timeout);
        }
    }
}
