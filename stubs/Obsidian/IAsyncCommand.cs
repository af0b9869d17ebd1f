// Stand-in for Obsidian's IAsyncCommand: a command whose work can be awaited.
using System.Threading.Tasks;
using System.Windows.Input;

namespace taldario.Obsidian
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync(object parameter);
    }
}
