namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// The exception that is thrown when a duplicate group name is added to the UI.
    /// </summary>
    public class DuplicateGroupNameException : PresentationException
    {
        /// <summary>
        /// The constructor is internal and takes no message.
        /// </summary>
        internal DuplicateGroupNameException() : base() { }
    }
}
