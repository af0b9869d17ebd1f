// Stand-in for the OS directory object picker: a plain WinForms dialog with one text box for the account name.
using System.Windows.Forms;

namespace Tulpep.ActiveDirectoryObjectPicker
{
    public class DirectoryObjectPickerDialog
    {
        public ObjectTypes AllowedObjectTypes { get; set; }

        public ObjectTypes DefaultObjectTypes { get; set; }

        public Locations AllowedLocations { get; set; }

        public Locations DefaultLocations { get; set; }

        public DirectoryObject SelectedObject { get; private set; }

        public bool MultiSelect { get; set; }

        public bool ShowAdvancedView { get; set; }

        /// <summary>
        /// An entry with '@' is taken as a user principal name, anything else as an account name.
        /// </summary>
        public DialogResult ShowDialog()
        {
            using var form = new Form { Text = "Select user", FormBorderStyle = FormBorderStyle.FixedDialog, AutoSize = true };
            var panel = new FlowLayoutPanel { AutoSize = true, Dock = DockStyle.Fill };
            var label = new Label { Text = "Account name:", AutoSize = true };
            var textBox = new TextBox { Width = 240 };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            panel.Controls.AddRange(new Control[] { label, textBox, ok, cancel });
            form.Controls.Add(panel);
            form.AcceptButton = ok;
            form.CancelButton = cancel;

            var result = form.ShowDialog();
            var account = textBox.Text.Trim();
            SelectedObject = result == DialogResult.OK && account != ""
                ? new DirectoryObject { Name = account, Upn = account.Contains('@') ? account : "" }
                : null;
            return result;
        }
    }
}
