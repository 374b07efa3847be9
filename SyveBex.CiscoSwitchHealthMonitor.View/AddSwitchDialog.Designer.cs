using System.Windows.Forms;

namespace SyveBex.CiscoSwitchHealthMonitor.View {
  partial class AddSwitchDialog {
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.lblIP = new Label();
      this.txtIP = new TextBox();
      this.btnOK = new Button();
      this.btnCancel = new Button();
      this.SuspendLayout();
      //
      // lblIP
      //
      this.lblIP.AutoSize = true;
      this.lblIP.Location = new System.Drawing.Point(12, 9);
      this.lblIP.Name = "lblIP";
      this.lblIP.Size = new System.Drawing.Size(61, 13);
      this.lblIP.TabIndex = 0;
      this.lblIP.Text = "IP Address:";
      //
      // txtIP
      //
      this.txtIP.Location = new System.Drawing.Point(79, 6);
      this.txtIP.Name = "txtIP";
      this.txtIP.Size = new System.Drawing.Size(143, 20);
      this.txtIP.TabIndex = 1;
      //
      // btnOK
      //
      this.btnOK.Location = new System.Drawing.Point(12, 32);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(102, 23);
      this.btnOK.TabIndex = 2;
      this.btnOK.Text = "OK";
      this.btnOK.UseVisualStyleBackColor = true;
      this.btnOK.Click += new System.EventHandler(btnOK_Click);
      //
      // btnCancel
      //
      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(120, 32);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(102, 23);
      this.btnCancel.TabIndex = 3;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      //
      // AddSwitchDialog
      //
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(235, 59);
      this.ControlBox = false;
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.txtIP);
      this.Controls.Add(this.lblIP);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AddSwitchDialog";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "New Switch";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.ComponentModel.IContainer components = null;
    private Label lblIP;
    private TextBox txtIP;
    private Button btnOK;
    private Button btnCancel;
  }
}
