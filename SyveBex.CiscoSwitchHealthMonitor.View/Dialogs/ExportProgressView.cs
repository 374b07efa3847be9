namespace SyveBex.CiscoSwitchHealthMonitor.View.Dialogs
{
    /// <summary>
    /// View displaying switch export progress.
    /// </summary>
    internal class ExportProgressView : FallbackProgressView
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportProgressView"/> class.
        /// </summary>
        internal ExportProgressView()
        {
            // Caption and Message are explicit interface members, so they can only be set through
            // an IProgressView reference.
            IProgressView view = this;
            view.Caption = "Exporting...";
            view.Message = "Please wait while the switches are exported.";
        }

        #endregion
    }
}
