/*
 * Wraps an existing async command's execute and can-execute methods in an ExclusiveAsyncCommand
 * guarded by the given shared Lock.
 */
using taldario.Obsidian;

namespace taldario.PDFCreator.Setup.GUI
{
    public static class AsyncToExclusiveExtension
    {
        public static ExclusiveAsyncCommand ToExclusive(this IAsyncCommand command, Lock commandLock)
        {
            return new ExclusiveAsyncCommand(command.ExecuteAsync, command.CanExecute, commandLock);
        }
    }
}
