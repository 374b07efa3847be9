// Stand-in for the outside library SyveBex.NetflowAnalyser.Snmp, which can't be had here:
// PDUs, variable bindings and agent settings, written from the model's calls only.
using System.Collections.Generic;
using System.Threading;

namespace SyveBex.NetflowAnalyser.Snmp
{
    public enum PduType
    {
        GetRequest = 0xA0, Get = GetRequest, V2Get = GetRequest,
        GetNextRequest = 0xA1, GetNext = GetNextRequest, V2GetNext = GetNextRequest,
        Response = 0xA2,
        GetBulkRequest = 0xA5
    }

    public sealed class VariableBinding
    {
        private static readonly AsnValue NullValue = new AsnRawValue(AsnType.Null, new byte[0]);

        public VariableBinding(string oid) : this(new AsnObjectIdentifier(oid))
        {
        }

        public VariableBinding(AsnObjectIdentifier oid) : this(oid, NullValue)
        {
        }

        internal VariableBinding(AsnObjectIdentifier name, AsnValue value)
        {
            Name = name;
            Value = value;
        }

        public AsnObjectIdentifier Name { get; private set; }

        public AsnValue Value { get; private set; }
    }

    public class Pdu
    {
        private static int lastRequestId;

        /// <summary>A request of the given type, with a fresh process-wide request id.</summary>
        public Pdu(PduType type)
        {
            Type = type;
            int id;
            do
            {
                id = Interlocked.Increment(ref lastRequestId) & 0x7FFFFFFF;
            }
            while (id == 0);
            RequestId = (uint)id;
            VariableBindings = new List<VariableBinding>();
        }

        internal Pdu(PduType type, uint requestId, ErrorStatus errorStatus, IList<VariableBinding> bindings)
        {
            Type = type;
            RequestId = requestId;
            ErrorStatus = errorStatus;
            VariableBindings = bindings;
        }

        internal PduType Type { get; private set; }

        public uint RequestId { get; private set; }

        public ErrorStatus ErrorStatus { get; private set; }

        public IList<VariableBinding> VariableBindings { get; private set; }

        /// <summary>The two INTEGERs after the request id: error status and index, or GetBulk's counts.</summary>
        internal virtual int[] HeaderFields
        {
            get { return new[] { (int)ErrorStatus, 0 }; }
        }
    }

    public sealed class GetBulkRequestPdu : Pdu
    {
        private readonly int nonRepeaters;
        private readonly int maxRepetitions;

        public GetBulkRequestPdu(int nonRepeaters, int maxRepetitions) : base(PduType.GetBulkRequest)
        {
            this.nonRepeaters = nonRepeaters;
            this.maxRepetitions = maxRepetitions;
        }

        internal override int[] HeaderFields
        {
            get { return new[] { nonRepeaters, maxRepetitions }; }
        }
    }

    public sealed class AgentSettings
    {
        private readonly SnmpVersion version;
        private readonly string community;

        public AgentSettings(SnmpVersion version, string community)
        {
            this.version = version;
            this.community = community ?? string.Empty;
        }

        public SnmpMessage CreateSnmpRequest(Pdu pdu)
        {
            return new SnmpMessage(version, community, pdu);
        }
    }
}
