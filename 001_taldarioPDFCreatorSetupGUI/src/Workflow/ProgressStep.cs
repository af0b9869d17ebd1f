/*
 * Two progress workflow steps that share ProgressView and the ProgressStep id but are driven by
 * different view models, ProgressViewModel or ProgressAdOfferViewModel. The requirement check and
 * execution are delegated through WorkflowStepBase.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class ProgressStep : WorkflowStepBase<ProgressViewModel, ProgressView>
    {
        public ProgressStep(ProgressViewModel viewModel, ProgressView userControl) : base(viewModel, userControl, WorkflowStep.ProgressStep)
        {
        }
    }

    public class ProgressAdOfferStep : WorkflowStepBase<ProgressAdOfferViewModel, ProgressView>
    {
        public ProgressAdOfferStep(ProgressAdOfferViewModel viewModel, ProgressView userControl) : base(viewModel, userControl, WorkflowStep.ProgressStep)
        {
        }
    }
}
