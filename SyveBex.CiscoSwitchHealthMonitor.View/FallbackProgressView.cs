using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyveBex.CiscoSwitchHealthMonitor.View.Utilities;

namespace SyveBex.CiscoSwitchHealthMonitor.View
{
    /// <summary>
    /// View displaying progress for a long running operation that can be cancelled,
    /// which is used in some locations instead of the <see cref="ProgressView"/>
    /// control to avoid the flickering effect created by the Aero Color Glass effect.
    /// The implementation simply mimics the <see cref="ProgressView"/> control.
    /// </summary>
    internal class FallbackProgressView : Form, IProgressView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Set while IProgressView.Hide ends the dialog, so that its close is not taken for the
        /// user's.
        /// </summary>
        private bool hiding;

        private ProgressBar progressBar;

        private Button btnCancel;

        private Label lblMessage;

        private Panel contentPanel;

        private PictureBox icon;

        /// <summary>
        /// Gets or sets the text that will appear on the title bar.
        /// </summary>
        string IProgressView.Caption
        {
            get
            {
                return Text;
            }

            set
            {
                Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the text that will be displayed above the progress view.
        /// </summary>
        string IProgressView.Message
        {
            get
            {
                return lblMessage.Text;
            }

            set
            {
                lblMessage.Text = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the view is visible.
        /// </summary>
        /// <value><b>true</b> if visible; otherwise <b>false</b>.</value>
        bool IProgressView.Visible
        {
            get
            {
                return Visible;
            }
        }

        /// <summary>
        /// Occurs when the presenter requests a cancel operation.
        /// </summary>
        public event EventHandler CancelRequested;

        /// <summary>
        /// Initializes a new instance of the <see cref="FallbackProgressView"/> class.
        /// </summary>
        internal FallbackProgressView()
        {
            this.InitializeComponent();

            this.Icon = SystemIcons.Information;
            this.icon.Image = SystemIcons.Information.ToBitmap();

            this.btnCancel.Click += (sender, e) => this.Cancel();

            // A close started by the user (title bar button or Alt+F4) is turned into a cancel
            // request and the form stays open. It is only hidden through IProgressView.Hide.
            // Closes for any other reason pass through.
            this.FormClosing += (sender, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing && !this.hiding)
                {
                    e.Cancel = true;
                    this.Cancel();
                }
            };
        }

        /// <summary>
        /// Cancels the current operation.
        /// </summary>
        private void Cancel()
        {
            // Disabling the button first stops repeated clicks from raising CancelRequested again.
            // Show re-enables it the next time the view is opened.
            btnCancel.Enabled = false;
            this.OnCancelRequested(EventArgs.Empty);
        }

        /// <summary>
        /// Shows the view.
        /// </summary>
        void IProgressView.Show()
        {
            // Show may be called from a worker thread. Off the UI thread the call is handed to
            // Extensions.Invoke and returns, so the reset and ShowDialog below only run on the
            // thread that owns the form.
            if (this.InvokeRequired)
            {
                Utilities.Extensions.Invoke(this, (MethodInvoker)((IProgressView)this).Show);
                return;
            }

            ((IProgressView)this).Update(0);
            btnCancel.Enabled = true;
            // ShowDialog blocks the calling thread until the form is hidden or closed.
            this.hiding = false;
            this.ShowDialog();
        }

        /// <summary>
        /// Hides the view.
        /// </summary>
        void IProgressView.Hide()
        {
            // Ending the dialog through its result hides it and gives the other windows back
            // their input; a plain Hide leaves them disabled on Mono, whose close is then
            // reported as the user's.
            Utilities.Extensions.Invoke(this, (MethodInvoker)(() =>
            {
                this.hiding = true;
                this.DialogResult = DialogResult.OK;
            }));
        }

        /// <summary>
        /// Updates the view progress value.
        /// </summary>
        /// <param name="progressPercentage">The progress percentage to display.</param>
        void IProgressView.Update(int progressPercentage)
        {
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so a worker calling Update waits until the bar has been
                // set.
                this.Invoke(new Action<int>(((IProgressView)this).Update), progressPercentage);
                return;
            }

            // The bar keeps the default 0..100 range, and Value throws ArgumentOutOfRangeException
            // outside it. Callers must pass a percentage from 0 to 100.
            progressBar.Value = progressPercentage;
        }

        /// <summary>
        /// Event invocator of the <see cref="CancelRequested"/> event.
        /// </summary>
        protected virtual void OnCancelRequested(EventArgs e)
        {
            if (this.CancelRequested != null)
            {
                this.CancelRequested(this, e);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.progressBar = new ProgressBar();
            this.btnCancel = new Button();
            this.lblMessage = new Label();
            this.contentPanel = new Panel();
            this.icon = new PictureBox();
            this.contentPanel.SuspendLayout();
            ((ISupportInitialize)this.icon).BeginInit();
            this.SuspendLayout();

            // progressBar
            this.progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar.Location = new Point(58, 40);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(294, 18);
            this.progressBar.Step = 1;
            this.progressBar.TabIndex = 0;

            // btnCancel
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Location = new Point(285, 79);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(67, 24);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;

            // lblMessage
            this.lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lblMessage.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblMessage.Location = new Point(58, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(294, 22);
            this.lblMessage.TabIndex = 2;
            this.lblMessage.Text = "Message";
            this.lblMessage.UseCompatibleTextRendering = true;

            // contentPanel
            this.contentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.contentPanel.BackColor = Color.White;
            this.contentPanel.Controls.Add(this.icon);
            this.contentPanel.Controls.Add(this.lblMessage);
            this.contentPanel.Controls.Add(this.progressBar);
            this.contentPanel.Location = new Point(0, 0);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new Size(363, 69);
            this.contentPanel.TabIndex = 4;

            // icon
            this.icon.Location = new Point(10, 7);
            this.icon.Name = "icon";
            this.icon.Size = new Size(42, 38);
            this.icon.SizeMode = PictureBoxSizeMode.AutoSize;
            this.icon.TabIndex = 4;
            this.icon.TabStop = false;

            // FallbackProgressView
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(363, 112);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.btnCancel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FallbackProgressView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Progress";
            this.contentPanel.ResumeLayout(false);
            this.contentPanel.PerformLayout();
            ((ISupportInitialize)this.icon).EndInit();
            this.ResumeLayout(false);
        }
    }
}
