/*
 * Texts for the service configuration page, split into an abstract base and two edition-specific
 * subclasses. The base holds the texts both editions share, with defaults. It declares three
 * abstract texts, the page title, the user label and the description, which each subclass words
 * for its own service. All setters are protected, so only the class hierarchy can assign values.
 */
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public abstract class ServiceConfigViewTranslation : ITranslatable
    {
        /// <summary>
        /// These three have no default in the base, so every concrete subclass must supply them.
        /// </summary>
        public abstract string ServiceConfigPage { get; protected set; }
        public abstract string SelectUserLabel { get; protected set; }
        public abstract string ServiceConfigDescription { get; protected set; }

        [Context("ButtonText")]
        [TranslatorComment("Text for the button that completes the service configuration. Please use _n as accelerator key.")]
        public string Next { get; protected set; } = "_Next";

        public string MakeSureRightToService { get; protected set; } = "Please make sure that this account has the right to log on as a service.";
        public string SetPasswordLabel { get; protected set; } = "Enter the password for the user configured above";
        public string UseLocalSystemCheckboxText { get; protected set; } = "Run the service as local system";
        public string LogonFailedMessage { get; protected set; } = "Incorrect username or password";
        public string NoServiceUserErrorMessage { get; protected set; } = "The user doesn't have the permission to run services";
        /// <summary>
        /// This is private and reached only through UnknownError, which fills {0}: UnknownError(5)
        /// gives "...with error code 5".
        /// </summary>
        private string UnknownErrorUnformatted { get; set; } = "The setup was unable to logon this user as a service with error code {0}";
        public string PleaseSelectUser { get; set; } = "Please select a user to run the service";

        public string UnknownError(int error)
        {
            return string.Format(UnknownErrorUnformatted, error);
        }
    }

    /// <summary>
    /// The terminal server variant, which describes the licensing service that renews activation
    /// for all users.
    /// </summary>
    public class ServiceConfigViewTranslationTerminalServer : ServiceConfigViewTranslation
    {
        public override string ServiceConfigPage { get; protected set; } = "License service configuration";
        public override string SelectUserLabel { get; protected set; } = "Select the user for running the PDFCreator licensing service";
        public override string ServiceConfigDescription { get; protected set; } = "The PDFCreator licensing service is required to regularly update and renew the activation for all users.\nThe user running the service needs to be able to contact 'license.vendor.example' and have sufficient permissions to write to HKLM.";
    }

    /// <summary>
    /// The server variant, which describes the service that runs the server product itself.
    /// </summary>
    public class ServiceConfigViewTranslationServer : ServiceConfigViewTranslation
    {
        public override string ServiceConfigPage { get; protected set; } = "PDFCreator Server service configuration";
        public override string SelectUserLabel { get; protected set; } = "Select the user for running the PDFCreator Server service";
        public override string ServiceConfigDescription { get; protected set; } = "The service is required to run PDFCreator Server and renew the activation.\nThe user running the service needs to be able to contact 'license.vendor.example' and have sufficient permissions to write to HKLM.";
    }
}
