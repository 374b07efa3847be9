/*
 * Describes a progress window with caption and message text, show and hide, percentage updates and
 * a cancel request.
 */
using System;

namespace SyveBex.CiscoSwitchHealthMonitor.View {
  internal interface IProgressView {
    event EventHandler CancelRequested;
    string Caption { get; set; }
    string Message { get; set; }
    bool Visible { get; }
    void Show();
    void Hide();
    void Update(int progressPercentage);
  }
}
