/*
 * Declares one asynchronous handler that runs when the start view has loaded.
 */
using System.Threading.Tasks;
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public interface IStartViewModel
    {
        Task StartView_OnLoaded();
    }
}
