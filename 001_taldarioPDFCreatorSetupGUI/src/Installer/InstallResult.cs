/*
 * Immutable record of how a setup run ended, pairing the numeric exit code with its reason and
 * setup result; ToString formats all three for logging.
 */
namespace taldario.PDFCreator.Setup.GUI.Installer;

public class InstallResult
{
    public InstallResult(int exitCode, ExitReason exitReason, SetupResult setupResult)
    {
        ExitCode = exitCode;
        ExitReason = exitReason;
        SetupResult = setupResult;
    }

    public int ExitCode { get; }
    public ExitReason ExitReason { get; }
    public SetupResult SetupResult { get; }

    public override string ToString()
    {
        return $"ExitCode: { ExitCode }, ExitReason: { ExitReason }, SetupResult: { SetupResult }";
    }
}
