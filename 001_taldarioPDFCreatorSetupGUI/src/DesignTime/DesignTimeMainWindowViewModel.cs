/*
 * Design-time main window view model with default translations, fixed version strings, an empty
 * workflow step list, a new interaction request, the design-time status provider, professional
 * edition data and null for the one remaining dependency.
 */
using taldario.Obsidian.Trigger;
using taldario.PDFCreator.Setup.GUI.ViewModels;
using taldario.PDFCreator.Setup.GUI.Workflow;
using taldario.PDFCreator.Setup.Shared;
using taldario.PDFCreator.Setup.Shared.Helper;
using System.Collections.Generic;

namespace taldario.PDFCreator.Setup.GUI.DesignTime
{
    internal class DesignTimeMainWindowViewModel : MainWindowViewModel
    {
        public DesignTimeMainWindowViewModel() : base(
            new DefaultLanguageTranslationUpdater(),new DesignTimePDFCreatorVersionHelper() , new List<IWorkflowStep>(), new InteractionRequest(),
             new DesignTimeSetupStatusProvider(),
            null, new ProfessionalEditionProperties())
        {
        }
    }
}
