namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// The exception that is thrown when a duplicate IP address is added to the UI.
    /// </summary>
    public class DuplicateIPException : PresentationException
    {
        /// <summary>
        /// The constructor is internal and takes no message.
        /// </summary>
        internal DuplicateIPException() : base() { }
    }
}
