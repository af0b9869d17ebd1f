// Stand-in for Obsidian's command requery: a UI-free signal that makes every command raise CanExecuteChanged.
using System;

namespace taldario.Obsidian
{
    /// <summary>
    /// Hosting code forwards its UI framework's requery signal here, e.g. in WPF (keep the handler
    /// in a field, CommandManager holds it weakly):
    /// <c>_requery = (s, e) => CommandRequery.Raise(); CommandManager.RequerySuggested += _requery;</c>
    /// </summary>
    public static class CommandRequery
    {
        public static event EventHandler RequerySuggested;

        public static void Raise()
        {
            RequerySuggested?.Invoke(null, EventArgs.Empty);
        }
    }
}
