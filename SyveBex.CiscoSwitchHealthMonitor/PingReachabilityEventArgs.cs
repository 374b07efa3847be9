/*
 * Reports the outcome of pinging one host: either the PingReply from System.Net.NetworkInformation
 * or the exception that stopped the ping. Each constructor sets only one of Reply and Error and
 * leaves the other null, so handlers can tell the two cases apart by testing for null.
 */
using System;
using System.Diagnostics.Contracts;
using System.Net;
using System.Net.NetworkInformation;

namespace SyveBex.CiscoSwitchHealthMonitor
{
    public sealed class PingReachabilityEventArgs : EventArgs
    {
        private readonly IPAddress host;
        private readonly PingReply reply;
        private readonly Exception error;

        public IPAddress Host
        {
            get
            {
                return host;
            }
        }

        public PingReply Reply
        {
            get
            {
                return reply;
            }
        }

        public Exception Error
        {
            get
            {
                return error;
            }
        }

        internal PingReachabilityEventArgs(IPAddress host, PingReply reply)
        {
            this.host = host;
            this.reply = reply;
        }

        /// <summary>
        /// Failure path: Reply stays null.
        /// </summary>
        internal PingReachabilityEventArgs(IPAddress host, Exception error)
        {
            this.host = host;
            this.error = error;
        }
    }
}
