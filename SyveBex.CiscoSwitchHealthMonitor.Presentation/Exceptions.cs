using System;

namespace SyveBex.CiscoSwitchHealthMonitor.Presentation
{
    /// <summary>
    /// The exception that is thrown when an error occurs in the presentation layer.
    /// </summary>
    public class PresentationException : Exception
    {
        internal PresentationException()
        { }

        internal PresentationException(String message)
            : base(message)
        { }

        /// <summary>
        /// The message is always the empty string; callers are expected to read the inner exception
        /// for the details.
        /// </summary>
        internal PresentationException(Exception innerException)
            : base(String.Empty, innerException)
        { }
    }

    /// <summary>
    /// The exception that is thrown when an error occurs in the Domain Model.
    /// </summary>
    public class DatastoreException : PresentationException
    {
        internal DatastoreException()
        { }

        /// <summary>
        /// Only wrapping is offered, so a datastore failure reaches the screens with its original
        /// exception attached.
        /// </summary>
        internal DatastoreException(Exception innerException)
            : base(innerException)
        { }
    }
}
