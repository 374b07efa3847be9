using System.Drawing;
using System.Windows.Forms;

namespace SyveBex.CiscoSwitchHealthMonitor.View.Dialogs
{
    /// <summary>
    /// A dialog that asks for one value, laid out as AddSwitchDialog; it closes with OK only when
    /// <see cref="Accept"/> takes the value, and otherwise stays open with the value selected.
    /// </summary>
    internal abstract class TextEntryDialog : Form
    {
        private readonly Label lblValue;
        private readonly TextBox txtValue;
        private readonly Button btnOK;
        private readonly Button btnCancel;

        protected TextEntryDialog(string caption, string label, string value)
        {
            this.lblValue = new Label { AutoSize = true, Location = new Point(12, 9), Text = label };
            this.txtValue = new TextBox { Location = new Point(100, 6), Size = new Size(160, 20), Text = value, TabIndex = 1 };
            this.btnOK = new Button { Location = new Point(12, 32), Size = new Size(120, 23), Text = "OK", TabIndex = 2 };
            this.btnCancel = new Button { DialogResult = DialogResult.Cancel, Location = new Point(140, 32), Size = new Size(120, 23), Text = "Cancel", TabIndex = 3 };
            this.btnOK.Click += (sender, e) => this.OK();

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(273, 62);
            this.ControlBox = false;
            this.Controls.AddRange(new Control[] { this.lblValue, this.txtValue, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = caption;
        }

        /// <summary>
        /// Takes the trimmed value, or tells the user why not and returns false.
        /// </summary>
        protected abstract bool Accept(string value);

        private void OK()
        {
            if (this.Accept(this.txtValue.Text.Trim()))
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
                return;
            }
            this.txtValue.Focus();
            this.txtValue.SelectAll();
        }

        protected static bool Refuse(string message, string caption)
        {
            MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }
    }
}
