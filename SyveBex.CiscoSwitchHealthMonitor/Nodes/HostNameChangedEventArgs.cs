using System;

namespace SyveBex.CiscoSwitchHealthMonitor.Nodes
{
    /// <summary>
    /// Represents the event data for the <see cref="Switch.HostNameChanged"/> event.
    /// </summary>
    public class HostNameChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The switch whose hostname has changed.
        /// </summary>
        private readonly Switch switchAffected;

        /// <summary>
        /// The new hostname.
        /// </summary>
        private readonly string newHostName;

        /// <summary>
        /// The previous hostname.
        /// </summary>
        private readonly string previousHostName;

        /// <summary>
        /// Gets the switch whose hostname has changed.
        /// </summary>
        /// <value>
        /// The <see cref="Switch"/> whose hostname has changed.
        /// </value>
        public Switch Switch
        {
            get { return switchAffected; }
        }

        /// <summary>
        /// Gets the new hostname of the switch.
        /// </summary>
        /// <value>
        /// The new hostname of the <see cref="Switch"/>.
        /// </value>
        public string NewHostName
        {
            get { return newHostName; }
        }

        /// <summary>
        /// Gets the previous hostname of the switch.
        /// </summary>
        /// <value>
        /// The previous hostname of the <see cref="Switch"/>.
        /// </value>
        public string PreviousHostName
        {
            get { return previousHostName; }
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="HostNameChangedEventArgs"/> class
        /// with the specified arguments.
        /// </summary>
        /// <param name="switchChanged">
        /// The <see cref="Switch"/> whose hostname has changed.
        /// </param>
        /// <param name="newHostName">
        /// The current hostname of the switch.
        /// </param>
        /// <param name="previousHostName">
        /// The previous hostname of the switch.
        /// </param>
        internal HostNameChangedEventArgs(Switch switchChanged, string newHostName, string previousHostName)
        {
            // The switch and the new and previous hostnames are fixed at construction and cannot
            // change afterwards.
            this.switchAffected = switchChanged;
            this.newHostName = newHostName;
            this.previousHostName = previousHostName;
        }
    }
}
