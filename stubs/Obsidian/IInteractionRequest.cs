// Stand-in for Obsidian's IInteractionRequest: raises an interaction for the view that shows it.
using System.Threading.Tasks;
using taldario.Obsidian.Interaction;

namespace taldario.Obsidian.Trigger
{
    public interface IInteractionRequest
    {
        Task<T> RaiseAsync<T>(T interaction) where T : IInteraction;

        void Raise<T>(T interaction) where T : IInteraction;
    }
}
