/*
 * Combines ServiceConfigView with ServiceConfigViewModelServer under the id ServiceConfigStep; the
 * terminal-server variant shares both the view type and the id.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class ServiceConfigStepServer : WorkflowStepBase<ServiceConfigViewModelServer, ServiceConfigView>
    {
        public ServiceConfigStepServer(ServiceConfigViewModelServer viewModel, ServiceConfigView userControl) : base(viewModel, userControl, WorkflowStep.ServiceConfigStep)
        {
        }
    }
}
