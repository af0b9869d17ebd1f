/*
 * Update manager whose only method throws NotImplementedException on every call, so design-time
 * code must never start an update check.
 */
using taldario.PDFCreator.Setup.GUI.Manager;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeUpdateManager : IUpdateManager
    {
        public Task<bool> CheckAndMaybeInstallUpdate(CancellationToken cancellationToken)
        {
            throw new NotImplementedException();
        }
    }
}
