/*
 * Opens the string parameter through the process starter's unelevated start and never reports a
 * failure to the caller.
 */
using System;
using taldario.PDFCreator.Setup.Shared;

namespace taldario.PDFCreator.Setup.GUI.Commands
{
    public class UrlOpenCommand : IUrlOpenCommand
    {
        private readonly IProcessStarter _processStarter;

        public UrlOpenCommand(IProcessStarter processStarter)
        {
            _processStarter = processStarter;
        }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            // Any exception from the start call is caught and dropped, so executing never throws;
            // a non-string parameter is passed on as null.
            try
            {
                var url = parameter as string;
                _processStarter.StartUnelevated(url);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Never raised, since CanExecute is constant.
        /// </summary>
        public event EventHandler CanExecuteChanged;
    }
}
