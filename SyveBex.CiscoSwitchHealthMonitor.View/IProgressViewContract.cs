/*
 * Implements IProgressView explicitly, and every property and method here throws
 * NotImplementedException. Any call made through the interface on a subclass that does not
 * reimplement it fails at run time.
 */
namespace SyveBex.CiscoSwitchHealthMonitor.View {
  internal abstract class IProgressViewContract : IProgressView {
    /// <summary>
    /// The event is the only abstract member, so a concrete subclass has to declare it.
    /// </summary>
    public abstract event System.EventHandler CancelRequested;

    string IProgressView.Caption {
      get {
        throw new System.NotImplementedException();
      }
      set {
        throw new System.NotImplementedException();
      }
    }

    string IProgressView.Message {
      get {
        throw new System.NotImplementedException();
      }
      set {
        throw new System.NotImplementedException();
      }
    }

    bool IProgressView.Visible {
      get {
        throw new System.NotImplementedException();
      }
    }

    void IProgressView.Show() {
      throw new System.NotImplementedException();
    }

    void IProgressView.Hide() {
      throw new System.NotImplementedException();
    }

    void IProgressView.Update(int progressPercentage) {
      throw new System.NotImplementedException();
    }
  }
}
