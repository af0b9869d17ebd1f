/*
 * Probes and waits on named system mutexes without keeping them. Any ownership gained by a wait is
 * released at once.
 */
using System;
using System.Threading;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public class MutexHelper : IMutexHelper
    {
        public bool ExistsInOtherThread(string mutexName)
        {
            // A zero timeout only tests: a failed wait means someone else holds the mutex right
            // now.
            return !WaitForMutex(mutexName, TimeSpan.Zero);
        }

        public bool WaitForMutex(string mutexName, TimeSpan timeout)
        {
            // No mutex by that name means nobody holds it, so it counts as free.
            if (!Mutex.TryOpenExisting(mutexName, out var mutex))
                return true;

            using (mutex)
            {
                try
                {
                    if (!mutex.WaitOne(timeout))
                        return false;
                }
                catch (AbandonedMutexException)
                {
                    // the holder ended without releasing it; this thread owns it now
                }

                // Releases the ownership the wait gained, including an abandoned one, so the probe
                // never keeps the mutex.
                mutex.ReleaseMutex();
                return true;
            }
        }
    }
}
