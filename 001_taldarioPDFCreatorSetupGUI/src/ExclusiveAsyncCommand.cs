/*
 * Lets several async commands exclude each other. They share one Lock object, each reports that it
 * cannot execute while the lock is set, and running one sets the lock for the duration of its
 * task. IsExecuting, with property change notification, tracks whether this particular command is
 * running.
 */
using taldario.Obsidian;
using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI
{
    public class Lock
    {
        public bool Locked { get; set; }
    }

    public class ExclusiveAsyncCommand : AsyncCommandBase
    {
        private readonly Func<object, Task> _asyncFunc;
        private readonly Predicate<object> _canExecute;

        public bool IsExecuting { get; set; } = false;

        public ExclusiveAsyncCommand(Func<object, Task> executeMethod, Lock commandLock) : this(executeMethod, obj => true, commandLock)
        { }

        public ExclusiveAsyncCommand(Func<object, Task> executeMethod, Predicate<object> canExecuteMethod, Lock commandLock)
        {
            // Both wrappers capture the same Lock instance, so commands built with one Lock block
            // each other, while commands with different Locks stay independent.
            _canExecute = CombineLockAndPredicate(commandLock, canExecuteMethod);
            _asyncFunc = CombineLockAndTask(commandLock, executeMethod);
        }

        private static Predicate<object> CombineLockAndPredicate(Lock commandLock, Predicate<object> predicate)
        {
            return obj => { return !commandLock.Locked && predicate(obj); };
        }

        private Func<object, Task> CombineLockAndTask(Lock commandLock, Func<object, Task> action)
        {
            return async (obj) =>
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
                    // Runs in finally, so the lock and IsExecuting are reset even when the action
                    // throws; otherwise every command sharing the lock would stay disabled.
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
}
