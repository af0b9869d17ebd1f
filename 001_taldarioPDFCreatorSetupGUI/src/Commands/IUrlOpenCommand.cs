using System.Windows.Input;

namespace taldario.PDFCreator.Setup.GUI.Commands
{
    /// <summary>
    /// Opens the URL or file given as the command parameter.
    /// </summary>
    public interface IUrlOpenCommand : ICommand
    {
    }
}
