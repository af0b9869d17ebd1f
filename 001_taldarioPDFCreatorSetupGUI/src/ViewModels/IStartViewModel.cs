/*
 * Exposes an asynchronous handler that runs when the start view loads.
 */
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.ViewModels
{
    public interface IStartViewModel
    {
        Task StartView_OnLoaded();
    }
}
