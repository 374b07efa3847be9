namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// The exception that is thrown when an invalid IP address is added to the UI.
    /// </summary>
    public class InvalidIPException : PresentationException
    {
        /// <summary>
        /// The constructors are internal, so only this assembly can throw this exception.
        /// </summary>
        internal InvalidIPException() : base() { }
        internal InvalidIPException(string message) : base(message) { }
    }
}
