namespace taldario.PDFCreator.Setup.GUI.LaunchConditions
{
    /// <summary>
    ///     Defines a launch condition, that can be checked anytime. Please use <see cref="ILaunchCondition" /> over
    ///     <see cref="InstallCheckConditionBase" /> whenever possible.
    /// </summary>
    public interface ILaunchCondition
    {
        /// <summary>
        ///     Checks, if the condition is satisfied, otherwise returns the reason why. Should return <see cref="ExitReason.GenericMsiError"/>
        ///     instead of <see cref="ExitReason.Success"/> if uninstallation had an unexpected MsiErrorCode.
        /// </summary>
        /// <param name="isInteractive"> true, if GUI mode is used, false for unattended installation</param>
        /// <returns>true, if the condition is satisfied</returns>
        ExitReason CheckCondition(bool isInteractive);
    }
}
