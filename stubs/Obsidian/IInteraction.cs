// Stand-in for Obsidian's IInteraction: marks an object that carries a question to the user and its answer.
namespace taldario.Obsidian.Interaction
{
    public interface IInteraction
    {
    }
}
