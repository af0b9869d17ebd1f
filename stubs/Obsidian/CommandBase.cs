// Stand-in for Obsidian's command base: CanExecuteChanged on demand and on CommandRequery.
using System;
using System.Windows.Input;

namespace taldario.Obsidian
{
    public abstract class CommandBase : ICommand
    {
        private EventHandler _canExecuteChanged;

        public event EventHandler CanExecuteChanged
        {
            add
            {
                _canExecuteChanged += value;
                CommandRequery.RequerySuggested += value;
            }
            remove
            {
                _canExecuteChanged -= value;
                CommandRequery.RequerySuggested -= value;
            }
        }

        public abstract bool CanExecute(object parameter);

        public abstract void Execute(object parameter);

        public void RaiseCanExecuteChanged()
        {
            _canExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
