/*
 * Mutable record of the setup's progress and outcome, shared through ISetupStatusProvider and read
 * by InstallCheckRunner when reporting.
 */
using taldario.PDFCreator.Setup.GUI.Workflow;

namespace taldario.PDFCreator.Setup.GUI
{
    public class SetupStatus
    {
        public bool IsUpdate { get; set; }

        public WorkflowStep CurrentStep { get; set; }
        
        public bool IsCompleted { get; set; }

        public SetupResult Result { get; set; }
        
        public ExitReason ExitReason { get; set; }

        public int MsiExitCode { get; set; }
    }
}
