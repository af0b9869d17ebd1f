/*
 * Messages the launch conditions show or log when setup has to stop or explain a conflict.
 */
using System.Collections.Generic;
using Translatable;

namespace taldario.PDFCreator.Setup.GUI.Translations
{
    public class LaunchConditionTranslation : ITranslatable
    {
        public string HigherVersionInstalled { get; private set; } = "A higher version of PDFCreator is already installed.\nIf you would like to downgrade or reinstall, please uninstall PDFCreator first.";
        public string SameOrHigherVersionInstalled { get; private set; } = "The same or a higher version of PDFCreator is already installed.\nIf you would like to downgrade or reinstall, please uninstall PDFCreator first.";
        public string TerminalServerIsRequired { get; private set; } = "PDFCreator Terminal Server is required for machines running remote desktop services.";
        public string LikeToLearnMoreAboutPDFCreatorTs { get; private set; } = "Would you like to learn more about PDFCreator Terminal Server?";
        /// <summary>
        /// {0} is the edition name and {1} the program list. The template is reached only through
        /// IncompatibleProgramInstalled, which joins the names with newlines: edition "Server" with
        /// A and B gives "...compatible with PDFCreator Server:\n\nA\nB\n\nPlease uninstall them
        /// first."
        /// </summary>
        private string IncompatibleProgramInstalledFormatted { get; set; } = "The following programs are not compatible with PDFCreator {0}:\n\n{1}\n\nPlease uninstall them first.";

        public string IncompatibleProgramInstalled(string program, IEnumerable<string> incompatiblePrograms) =>
            string.Format(IncompatibleProgramInstalledFormatted, program,
                string.Join("\n", incompatiblePrograms));
    }
}
