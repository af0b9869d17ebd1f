/*
 * Service configuration steps for server and terminal server setups, sharing ServiceConfigView and
 * the ServiceConfigStep id. Each class fixes its own view model type, which the base sets as the
 * view's DataContext, so the same view runs different logic.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class ServiceConfigStepServer : WorkflowStepBase<ServiceConfigViewModelServer, ServiceConfigView>
    {
        public ServiceConfigStepServer(ServiceConfigViewModelServer viewModel, ServiceConfigView userControl) : base(viewModel, userControl,
            WorkflowStep.ServiceConfigStep)
        {
        }
    }

    public class ServiceConfigStepTerminalServer : WorkflowStepBase<ServiceConfigViewModelTerminalServer, ServiceConfigView>
    {
        public ServiceConfigStepTerminalServer(ServiceConfigViewModelTerminalServer viewModel, ServiceConfigView userControl) : base(viewModel,
            userControl, WorkflowStep.ServiceConfigStep)
        {
        }
    }
}
