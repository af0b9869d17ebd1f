// Stand-in for Obsidian's FolderBrowserInteraction: asks the host to let the user pick a folder.
namespace taldario.Obsidian.Interaction.DialogInteractions
{
    public class FolderBrowserInteraction : IInteraction
    {
        public string Description { get; set; }

        public string SelectedPath { get; set; }

        public bool Success { get; set; }
    }
}
