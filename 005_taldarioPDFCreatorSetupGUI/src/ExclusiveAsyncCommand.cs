/*
 * Wraps async commands so that all commands sharing one Lock instance are disabled while any of
 * them runs. The lock check is folded into CanExecute. The execute delegate sets the lock and
 * IsExecuting for the whole task and clears both in a finally block.
 */
using taldario.Obsidian;
using System.Threading.Tasks;
using System;

namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    /// A plain flag object handed to several commands; sharing the same instance, not an equal
    /// value, is what ties those commands together.
    /// </summary>
    public class Lock
    {
        public bool Locked { get; set; }
    }

    public class ExclusiveAsyncCommand : AsyncCommandBase
    {
        private readonly Func<object, Task> _asyncFunc;
        private readonly Predicate<object> _canExecute;

        public bool IsExecuting { get; set; }

        public ExclusiveAsyncCommand(Func<object, Task> executeMethod, Lock commandLock) : this(executeMethod, obj => true, commandLock)
        {
        }

        public ExclusiveAsyncCommand(Func<object, Task> executeMethod, Predicate<object> canExecuteMethod, Lock commandLock)
        {
            _canExecute = CombineLockAndPredicate(commandLock, canExecuteMethod);
            _asyncFunc = CombineLockAndTask(commandLock, executeMethod);
        }

        private static Predicate<object> CombineLockAndPredicate(Lock commandLock, Predicate<object> predicate)
        {
            // The lock is read on each call, so the command reports itself disabled while another
            // command holding the same Lock is executing.
            return obj => !commandLock.Locked && predicate(obj);
        }

        private Func<object, Task> CombineLockAndTask(Lock commandLock, Func<object, Task> action)
        {
            return async obj =>
            {
                try
                {
                    IsExecuting = true;
                    RaisePropertyChanged(nameof(IsExecuting));
                    commandLock.Locked = true;

                    await action(obj);
                }
                finally
                {
                    // Runs whether the task succeeds or throws, so a failed command does not leave
                    // the commands sharing its lock disabled.
                    commandLock.Locked = false;
                    IsExecuting = false;
                    RaisePropertyChanged(nameof(IsExecuting));
                }
            };
        }

        public override bool CanExecute(object parameter)
        {
            return _canExecute(parameter);
        }

        public override Task ExecuteAsync(object parameter)
        {
            return _asyncFunc(parameter);
        }
    }

    public static class AsyncToExclusiveExtension
    {
        public static ExclusiveAsyncCommand ToExclusive(this IAsyncCommand command, Lock commandLock)
        {
            // The existing command's own predicate is kept and combined with the lock check.
            return new ExclusiveAsyncCommand(command.ExecuteAsync, command.CanExecute, commandLock);
        }
    }
}
