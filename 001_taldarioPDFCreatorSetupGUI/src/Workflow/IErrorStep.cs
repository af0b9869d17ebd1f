/*
 * Workflow step that can also asynchronously show a given exception.
 */
using System;
using System.Threading.Tasks;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public interface IErrorStep : IWorkflowStep
    {
        Task ShowError(Exception exception);
    }
}
