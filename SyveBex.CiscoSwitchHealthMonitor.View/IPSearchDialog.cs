/*
 * Collects a search IP address and a router IP address. Pressing OK parses each box in turn with
 * IPAddressHelper.TryParse into the backing fields. On a parse failure the dialog shows an error,
 * focuses and selects the bad box, and stays open. Once both parse, it returns OK and callers read
 * SearchIP and RouterIP. Cancel closes through the button's own DialogResult.Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.View.Properties;

// ReSharper disable CSharpWarnings::CS1591
namespace SyveBex.CiscoSwitchHealthMonitor.View
{
    /// <summary>
    /// Dialog for searching a switch for a specific IP address.
    /// </summary>
    public class IPSearchDialog : Form
    {
        private readonly IPresenter presenter;

        /// <summary>
        /// Written only by btnOK_Click, so it stays null until OK is first pressed; read it only
        /// after the dialog returns OK.
        /// </summary>
        private IPAddress searchIP;

        private IPAddress routerIP;

        private IContainer components;

        private Button btnCancel;

        private Button btnOK;

        private TextBox txtSearchIP;

        private Label lblSearchIP;

        private Label lblRouterIP;

        private TextBox txtRouterIP;

        public IPAddress SearchIP
        {
            get
            {
                return this.searchIP;
            }
        }

        public IPAddress RouterIP
        {
            get
            {
                return this.routerIP;
            }
        }

        public IPSearchDialog(IPresenter presenter)
        {
            this.InitializeComponent();
            this.presenter = presenter;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The search box is checked first, so if both are invalid only it is flagged; the
            // router box is checked on the next press.
            if (!IPAddressHelper.TryParse(this.txtSearchIP.Text, out this.searchIP))
            {
                MessageBox.Show(Resources.InvalidIPAddressMessage, Resources.InvalidIPAddressCaption);
                this.txtSearchIP.Focus();
                this.txtSearchIP.SelectAll();
                return;
            }

            if (!IPAddressHelper.TryParse(this.txtRouterIP.Text, out this.routerIP))
            {
                MessageBox.Show(Resources.InvalidIPAddressMessage, Resources.InvalidIPAddressCaption);
                this.txtRouterIP.Focus();
                this.txtRouterIP.SelectAll();
                return;
            }

            // This is the only path that reports OK, so OK means both fields hold parsed
            // addresses.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.txtSearchIP = new TextBox();
            this.lblSearchIP = new Label();
            this.lblRouterIP = new Label();
            this.txtRouterIP = new TextBox();
            this.SuspendLayout();

            // btnCancel
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(132, 57);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(114, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;

            // btnOK
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnOK.Location = new Point(12, 57);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(114, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            // txtSearchIP
            this.txtSearchIP.Location = new Point(116, 6);
            this.txtSearchIP.MaxLength = 17;
            this.txtSearchIP.Name = "txtSearchIP";
            this.txtSearchIP.Size = new Size(130, 20);
            this.txtSearchIP.TabIndex = 1;

            // lblSearchIP
            this.lblSearchIP.AutoSize = true;
            this.lblSearchIP.Location = new Point(12, 9);
            this.lblSearchIP.Name = "lblSearchIP";
            this.lblSearchIP.Size = new Size(98, 13);
            this.lblSearchIP.TabIndex = 3;
            this.lblSearchIP.Text = "Search IP Address:";

            // lblRouterIP
            this.lblRouterIP.AutoSize = true;
            this.lblRouterIP.Location = new Point(12, 35);
            this.lblRouterIP.Name = "lblRouterIP";
            this.lblRouterIP.Size = new Size(96, 13);
            this.lblRouterIP.TabIndex = 3;
            this.lblRouterIP.Text = "Router IP Address:";

            // txtRouterIP
            this.txtRouterIP.Location = new Point(116, 32);
            this.txtRouterIP.MaxLength = 17;
            this.txtRouterIP.Name = "txtRouterIP";
            this.txtRouterIP.Size = new Size(130, 20);
            this.txtRouterIP.TabIndex = 2;

            // IPSearchDialog
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(259, 84);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtRouterIP);
            this.Controls.Add(this.lblRouterIP);
            this.Controls.Add(this.txtSearchIP);
            this.Controls.Add(this.lblSearchIP);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IPSearchDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "IP Address Search";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
