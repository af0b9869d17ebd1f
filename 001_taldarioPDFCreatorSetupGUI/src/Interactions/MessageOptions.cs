namespace taldario.PDFCreator.Setup.GUI.Interactions
{
    /// <summary>
    ///     Defines the options that can be chosen by the user
    /// </summary>
    public enum MessageOptions
    {
        /// <summary>
        /// MoreInfoCancel is the option set that yields MessageResponse.MoreInfo.
        /// </summary>
        MoreInfoCancel,
        OK,
        OKCancel,
        RetryCancel,
        YesNoCancel,
        YesNo,
        YesCancel
    }
}
