/*
 * Combines ServiceConfigView with ServiceConfigViewModelTerminalServer under the id
 * ServiceConfigStep, the same view type and id as ServiceConfigStepServer.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class ServiceConfigStepTerminalServer : WorkflowStepBase<ServiceConfigViewModelTerminalServer, ServiceConfigView>
    {
        public ServiceConfigStepTerminalServer(ServiceConfigViewModelTerminalServer viewModel, ServiceConfigView userControl) : base(viewModel, userControl, WorkflowStep.ServiceConfigStep)
        {
        }
    }
}
