// Stand-in for Obsidian's IInteractionInvoker: shows an interaction and returns when it is finished.
using taldario.Obsidian.Interaction;

namespace taldario.Obsidian
{
    public interface IInteractionInvoker
    {
        void Invoke<T>(T interaction) where T : IInteraction;
    }
}
