namespace SyveBex.CiscoSwitchHealthMonitor.View.Dialogs
{
    /// <summary>
    /// View displaying switch group import progress.
    /// </summary>
    internal class ImportProgressView : FallbackProgressView
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportProgressView"/> class.
        /// </summary>
        internal ImportProgressView()
        {
            // Caption and Message are explicit interface members, so they can only be set through
            // an IProgressView reference.
            IProgressView view = this;
            view.Caption = "Importing...";
            view.Message = "Please wait while the switches are imported.";
        }

        #endregion
    }
}
