namespace taldario.PDFCreator.Setup.GUI
{
    /// <summary>
    ///     Defines the actions of the close button
    /// </summary>
    public enum CloseButtonAction
    {
        /// <summary>
        ///     The window will be closed and a warning is shown to the user
        /// </summary>
        CloseWithWarning = 1,

        /// <summary>
        ///     The window will be hidden, no matter what button is pressed
        /// </summary>
        Hidden = 2,

        /// <summary>
        ///     The window will be closed leaving no warnings to the user
        /// </summary>
        CloseWithoutWarning = 3
    }
}
