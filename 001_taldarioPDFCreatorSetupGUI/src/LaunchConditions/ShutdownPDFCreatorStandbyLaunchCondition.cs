/*
 * Shuts down the standby process before setup continues and always returns Success. Interactive
 * runs start ShutdownAsync without waiting for it, while silent runs call Shutdown with a
 * five-second time span.
 */
using taldario.PDFCreator.Setup.Shared.Helper;
using System;

namespace taldario.PDFCreator.Setup.GUI.LaunchConditions
{
    public class ShutdownPDFCreatorStandbyLaunchCondition : ILaunchCondition
    {
        private readonly IPDFCreatorStandbyHelper _pdfCreatorStandbyHelper;

        public ShutdownPDFCreatorStandbyLaunchCondition(IPDFCreatorStandbyHelper pdfCreatorStandbyHelper)
        {
            _pdfCreatorStandbyHelper = pdfCreatorStandbyHelper;
        }

        public ExitReason CheckCondition(bool isInteractive)
        {
            if (isInteractive)
                _pdfCreatorStandbyHelper.ShutdownAsync();
            else
                _pdfCreatorStandbyHelper.Shutdown(TimeSpan.FromSeconds(5));

            return ExitReason.Success;
        }
    }
}
