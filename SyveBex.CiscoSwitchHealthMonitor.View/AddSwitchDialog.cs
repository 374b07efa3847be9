/*
 * Shows a small dialog that takes an IP address for a new switch under a given group and passes it
 * to the presenter. It closes with OK only when the presenter accepts the address. Cancel relies
 * on the designer's CancelButton setting. Exceptions other than the two handled here leave the
 * click handler.
 */
using System.Windows.Forms;

using SyveBex.CiscoSwitchHealthMonitor.Presentation.Data;
using SyveBex.CiscoSwitchHealthMonitor.Presentation;
using SyveBex.CiscoSwitchHealthMonitor.View.Properties;

namespace SyveBex.CiscoSwitchHealthMonitor.View {
  internal sealed partial class AddSwitchDialog : Form {
    private readonly IPresenter presenter;
    private readonly GroupData parentGroup;

    public AddSwitchDialog(IPresenter presenter, GroupData parentGroup) {
      InitializeComponent();

      this.presenter = presenter;
      this.parentGroup = parentGroup;
    }

    /// <summary>
    /// Leading and trailing spaces are trimmed before the presenter sees the text. On an invalid or
    /// duplicate address the dialog stays open and the text is reselected so it can be retyped.
    /// </summary>
    private void btnOK_Click(object sender, System.EventArgs e) {
      try {
        this.presenter.AddSwitchRequest(this.parentGroup, this.txtIP.Text.Trim());
        this.DialogResult = DialogResult.OK;
        this.Close();
      } catch (InvalidIPException) {
        MessageBox.Show(Resources.InvalidIPAddressMessage, Resources.InvalidIPAddressCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        HighlightIP();
      } catch (DuplicateIPException) {
        MessageBox.Show(Resources.DuplicateIPAddressMessage, Resources.DuplicateIPAddressCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        HighlightIP();
      }
    }

    private void HighlightIP() {
      this.txtIP.Focus();
      this.txtIP.SelectAll();
    }
  }
}
