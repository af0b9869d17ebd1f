// Stand-in for Obsidian's InteractionAwareViewModelBase: the view model of a view that shows one interaction.
//
// Hosting API: the host (a window showing the view, or a test) calls
//     Task finished = viewModel.HandleInteraction(interaction);
// which sets Interaction, calls HandleInteractionObjectChanged and returns a task that completes when the view
// model calls FinishInteraction (the host then hides the view). Set the view's DataContext after the call.
using System.ComponentModel;
using System.Threading.Tasks;

namespace taldario.Obsidian.Interaction
{
    public abstract class InteractionAwareViewModelBase<T> : INotifyPropertyChanged where T : class, IInteraction
    {
        private TaskCompletionSource<bool> _finished;

        public event PropertyChangedEventHandler PropertyChanged;

        public T Interaction { get; private set; }

        public abstract string Title { get; }

        public Task HandleInteraction(T interaction)
        {
            _finished = new TaskCompletionSource<bool>();
            Interaction = interaction;
            HandleInteractionObjectChanged();
            RaisePropertyChanged(nameof(Interaction));
            return _finished.Task;
        }

        protected virtual void HandleInteractionObjectChanged()
        {
        }

        protected void FinishInteraction()
        {
            _finished?.TrySetResult(true);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
