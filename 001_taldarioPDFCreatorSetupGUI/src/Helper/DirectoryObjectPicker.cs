/*
 * Lets the user pick one local or domain user account through the Tulpep object-picker dialog and
 * returns the choice as a PickerResult. InvokePickUser first checks whether the machine belongs to
 * a domain to choose where the dialog starts. It then turns the selection into either the user's
 * UPN or a local ".\name" form. A cancelled dialog, an empty selection or any exception thrown
 * while the dialog runs gives Success false and an empty Name.
 */
using Tulpep.ActiveDirectoryObjectPicker;
using System.DirectoryServices.ActiveDirectory;
using System.Windows.Forms;

namespace taldario.PDFCreator.Setup.GUI.Helper
{
    public class DirectoryObjectPicker : IDirectoryObjectPicker
    {
        /// <summary>
        /// Shows a UI to select an active directory domain user
        /// </summary>
        /// <returns>PickerResult where Success indicates whether an object was selected, and Name holds the string representation of the selected object</returns>
        public PickerResult InvokePickUser()
        {
            Locations initialLocation;

            try
            {
                // GetComputerDomain throws ActiveDirectoryObjectNotFoundException when the
                // computer has no domain, and only that exception switches the start location to
                // the local computer. Any other exception from this probe is not caught here and
                // leaves the method.
                Domain.GetComputerDomain();
                initialLocation = Locations.JoinedDomain;
            }
            catch (ActiveDirectoryObjectNotFoundException)
            {
                initialLocation = Locations.LocalComputer;
            }

            try
            {
                var dialog = new DirectoryObjectPickerDialog
                {
                    AllowedObjectTypes = ObjectTypes.Users,
                    DefaultObjectTypes = ObjectTypes.Users,
                    AllowedLocations = Locations.All,
                    DefaultLocations = initialLocation,
                    MultiSelect = false,
                    ShowAdvancedView = false,
                };

                var result = dialog.ShowDialog();
                if (result == DialogResult.OK || result == DialogResult.Yes)
                {
                    var user = dialog.SelectedObject;
                    if (user != null)
                    {
                        // An empty Upn selects the local-account form, so an account with Name Bob
                        // becomes ".\Bob". A non-empty Upn is returned unchanged.
                        return user.Upn != "" ? new PickerResult(true, user.Upn) : new PickerResult(true, @".\" + user.Name);
                    }
                }
            }
            catch
            {
                // Just ignore
            }

            // Reached on cancel, on a null SelectedObject and after any swallowed exception from
            // the dialog.
            return new PickerResult(false, "");
        }
    }

    public class PickerResult
    {
        public PickerResult(bool success, string name)
        {
            Success = success;
            Name = name;
        }

        public bool Success { get; }

        public string Name { get; }
    }
}
