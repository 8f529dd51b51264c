/*
 * Shows the keys of a name-to-value dictionary in a list box and maps the chosen key back to its
 * value through SelectedInstance. The first key starts selected, and Enter and Escape act as OK
 * and Cancel through AcceptButton and CancelButton.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DraroVexHandler
{
    // Lets the person pick one of several registered Toolkit Pro installations.
    public class SelectToolkitProInstanceForm : Form
    {
        private readonly Dictionary<string, string> installations;
        private readonly ListBox instanceList = new ListBox { Dock = DockStyle.Fill };

        public SelectToolkitProInstanceForm(Dictionary<string, string> installations)
        {
            this.installations = installations;

            Text = "Select Toolkit Pro installation";
            StartPosition = FormStartPosition.CenterScreen;
            MinimizeBox = false;
            MaximizeBox = false;

            instanceList.Items.AddRange(installations.Keys.ToArray());
            // Setting index 0 throws ArgumentOutOfRangeException when the dictionary is empty, so
            // at least one entry is required. It also keeps SelectedItem non-null for
            // SelectedInstance.
            instanceList.SelectedIndex = 0;

            Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };

            // A RightToLeft flow panel lays out from the right edge, so adding Cancel first puts
            // it rightmost with OK to its left.
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            AcceptButton = okButton;
            CancelButton = cancelButton;

            // WinForms docks controls from the end of the collection first, so the Bottom panel
            // takes its strip before the Fill list takes the rest.
            Controls.Add(instanceList);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Reads the current selection whichever button closed the form, so DialogResult tells
        /// whether it was chosen.
        /// </summary>
        public string SelectedInstance => installations[(string)instanceList.SelectedItem];
    }
}
