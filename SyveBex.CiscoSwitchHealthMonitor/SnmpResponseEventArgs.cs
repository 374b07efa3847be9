/*
 * Internal carrier for one SNMP outcome for one switch, tagged with the request id given at
 * construction. It has two constructors: one stores a reply and the other an exception. Exactly
 * one of Reply and Error is set, which is why the reports check Error before reading Reply.
 */
using System;
using SyveBex.CiscoSwitchHealthMonitor.Nodes;
using SyveBex.NetflowAnalyser.Snmp;

namespace SyveBex.CiscoSwitchHealthMonitor
{

    public sealed class SnmpResponseEventArgs : EventArgs
    {

        private readonly Switch host;
        private readonly uint requestId;
        private readonly SnmpMessage reply;
        private readonly Exception error;

        internal Switch Switch
        {
            get
            {
                return this.host;
            }
        }

        internal uint RequestID
        {
            get
            {
                return this.requestId;
            }
        }

        internal SnmpMessage Reply
        {
            get
            {
                return this.reply;
            }
        }

        internal Exception Error
        {
            get
            {
                return this.error;
            }
        }

        /// <summary>
        /// Success form: Error stays null.
        /// </summary>
        internal SnmpResponseEventArgs(Switch host, uint requestId, SnmpMessage reply)
        {
            this.host = host;
            this.requestId = requestId;
            this.reply = reply;
        }

        /// <summary>
        /// Failure form: Reply stays null, so readers must test Error before touching Reply.
        /// </summary>
        internal SnmpResponseEventArgs(Switch host, uint requestId, Exception error)
        {
            this.host = host;
            this.requestId = requestId;
            this.error = error;
        }

    }

}
