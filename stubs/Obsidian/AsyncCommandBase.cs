// Stand-in for Obsidian's AsyncCommandBase: Execute starts ExecuteAsync; property changes for bindings.
using System.ComponentModel;
using System.Threading.Tasks;

namespace taldario.Obsidian
{
    public abstract class AsyncCommandBase : CommandBase, IAsyncCommand, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public abstract Task ExecuteAsync(object parameter);

        public override async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
