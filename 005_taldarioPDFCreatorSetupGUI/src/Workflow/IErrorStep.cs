/*
 * Extends a workflow step so that it can show an Exception asynchronously.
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
