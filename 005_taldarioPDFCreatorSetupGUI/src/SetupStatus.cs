/*
 * Mutable record of one setup run, written during the workflow and read afterwards, for example to
 * report the exit status and reason.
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
