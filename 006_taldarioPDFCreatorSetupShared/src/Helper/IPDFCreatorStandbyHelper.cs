/*
 * Closes a standby PDFCreator, awaitable or blocking up to a timeout.
 */
using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.Shared.Helper
{
    public interface IPDFCreatorStandbyHelper
    {
        Task ShutdownAsync();

        void Shutdown(TimeSpan timeout);
    }
}
