/*
 * Checks MutexHelper against a named mutex held by a helper thread and against one that nobody
 * owns.
 */
using System;
using System.Threading;
using taldario.PDFCreator.Setup.Shared.Helper;
using Xunit;

namespace Setup.Tests.Shared
{
    public class MutexHelperTests
    {
        private readonly MutexHelper _mutexHelper = new MutexHelper();
        /// <summary>
        /// A new GUID per test instance keeps the name unique, so tests never share the mutex.
        /// </summary>
        private readonly string _name = "SetupTests-" + Guid.NewGuid();

        [Fact]
        public void AMutexHeldByAnotherThread_ExistsUntilReleased()
        {
            var held = new ManualResetEventSlim();
            var release = new ManualResetEventSlim();
            var holder = new Thread(() =>
            {
                // Created as owned, so the mutex is held before held is signalled.
                using (var mutex = new Mutex(true, _name))
                {
                    held.Set();
                    release.Wait();
                    mutex.ReleaseMutex();
                }
            });
            holder.Start();
            held.Wait();

            Assert.True(_mutexHelper.ExistsInOtherThread(_name));
            // While the mutex is held, a 50 ms wait gives up and returns false.
            Assert.False(_mutexHelper.WaitForMutex(_name, TimeSpan.FromMilliseconds(50)));

            release.Set();
            holder.Join();

            // After the holder releases and disposes it, the mutex no longer counts as held
            // elsewhere.
            Assert.False(_mutexHelper.ExistsInOtherThread(_name));
        }

        [Fact]
        public void AFreeMutex_CanBeWaitedFor()
        {
            // Created without ownership, so it exists but is free, and a wait with zero timeout
            // succeeds.
            using (new Mutex(false, _name))
            {
                Assert.False(_mutexHelper.ExistsInOtherThread(_name));
                Assert.True(_mutexHelper.WaitForMutex(_name, TimeSpan.Zero));
            }
        }
    }
}
