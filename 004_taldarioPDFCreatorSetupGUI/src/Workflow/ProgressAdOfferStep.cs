/*
 * Reuses ProgressView with ProgressAdOfferViewModel under the id ProgressStep, the same id that
 * ProgressStep uses, with behavior from WorkflowStepBase.
 */
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Views;

namespace taldario.PDFCreator.Setup.GUI.Workflow
{
    public class ProgressAdOfferStep : WorkflowStepBase<ProgressAdOfferViewModel, ProgressView>
    {
        public ProgressAdOfferStep(ProgressAdOfferViewModel viewModel, ProgressView userControl) : base(viewModel, userControl, WorkflowStep.ProgressStep)
        {
        }
    }
}
