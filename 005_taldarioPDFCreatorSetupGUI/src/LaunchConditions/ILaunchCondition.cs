namespace taldario.PDFCreator.Setup.GUI.LaunchConditions
{
    public interface ILaunchCondition
    {
        /// <summary>
        /// Checks whether this launch condition is met and returns the corresponding ExitReason.
        /// This should only be called to check the condition.
        /// If the check tries to resolve the condition, it may fail.
        /// </summary>
        ExitReason CheckCondition(bool isInteractive);
    }
}
