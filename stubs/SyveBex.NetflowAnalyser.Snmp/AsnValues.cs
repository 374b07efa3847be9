// Stand-in for the outside library SyveBex.NetflowAnalyser.Snmp, which can't be had here:
// the SNMP value types that the model calls, written from its callers only.
using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SyveBex.NetflowAnalyser.Snmp
{
    public enum SnmpVersion { Ver2 = 1 }

    public enum ErrorStatus
    {
        NoError = 0
    }

    public enum AsnType
    {
        Integer = 0x02, OctetString = 0x04, Null = 0x05, ObjectIdentifier = 0x06, IpAddress = 0x40,
        Counter32 = 0x41, Gauge32 = 0x42, TimeTicks = 0x43, Opaque = 0x44, Counter64 = 0x46,
        NoSuchObject = 0x80, NoSuchInstance = 0x81, EndOfMibView = 0x82
    }

    public abstract class AsnValue
    {
        internal AsnValue(AsnType type)
        {
            Type = type;
        }

        public AsnType Type { get; private set; }
    }

    public sealed class AsnInteger : AsnValue
    {
        internal AsnInteger(int value) : base(AsnType.Integer)
        {
            Value = value;
        }

        public int Value { get; private set; }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public sealed class AsnGauge : AsnValue
    {
        internal AsnGauge(uint value) : base(AsnType.Gauge32)
        {
            Value = value;
        }

        public uint Value { get; private set; }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Counter32, read by the packet-error report (ifInErrors / ifOutErrors).</summary>
    public sealed class AsnCounter : AsnValue
    {
        internal AsnCounter(uint value) : base(AsnType.Counter32)
        {
            Value = value;
        }

        public uint Value { get; private set; }

        public override string ToString()
        {
            return Value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public sealed class AsnOctetString : AsnValue
    {
        private static readonly Encoding StrictUtf8 = new UTF8Encoding(false, true);

        internal AsnOctetString(byte[] value) : base(AsnType.OctetString)
        {
            Value = value;
        }

        public byte[] Value { get; private set; }

        /// <summary>The bytes as text (UTF-8, else Latin-1), trailing NULs dropped.</summary>
        public override string ToString()
        {
            string text;
            try
            {
                text = StrictUtf8.GetString(Value);
            }
            catch (ArgumentException)
            {
                text = Encoding.GetEncoding(28591).GetString(Value);
            }
            return text.TrimEnd('\0');
        }
    }

    public sealed class AsnObjectIdentifier : AsnValue
    {
        public AsnObjectIdentifier(string oid) : this(Parse(oid))
        {
        }

        internal AsnObjectIdentifier(int[] arcs) : base(AsnType.ObjectIdentifier)
        {
            Value = arcs;
        }

        public int[] Value { get; private set; }

        /// <summary>True when this OID equals <paramref name="oid"/> or lies below it.</summary>
        public bool Matches(string oid)
        {
            int[] prefix;
            try
            {
                prefix = Parse(oid);
            }
            catch (FormatException)
            {
                return false;
            }
            if (prefix.Length > Value.Length)
            {
                return false;
            }
            for (int i = 0; i < prefix.Length; i++)
            {
                if (prefix[i] != Value[i])
                {
                    return false;
                }
            }
            return true;
        }

        public override string ToString()
        {
            return string.Join(".", Value.Select(arc => unchecked((uint)arc).ToString(CultureInfo.InvariantCulture)));
        }

        private static int[] Parse(string oid)
        {
            if (oid == null)
            {
                throw new FormatException("No OID given.");
            }
            string[] parts = oid.TrimStart('.').Split('.');
            int[] arcs = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                uint arc;
                if (!uint.TryParse(parts[i], NumberStyles.None, CultureInfo.InvariantCulture, out arc))
                {
                    throw new FormatException("Not a dotted-decimal OID: " + oid);
                }
                arcs[i] = unchecked((int)arc);
            }
            return arcs;
        }
    }

    /// <summary>The SNMPv2 exception values noSuchObject, noSuchInstance and endOfMibView.</summary>
    public sealed class SnmpV2Error : AsnValue
    {
        internal SnmpV2Error(AsnType type) : base(type)
        {
        }

        public override string ToString()
        {
            switch (Type)
            {
                case AsnType.NoSuchObject: return "noSuchObject";
                case AsnType.NoSuchInstance: return "noSuchInstance";
                default: return "endOfMibView";
            }
        }
    }

    /// <summary>Values that no caller reads by type: NULL, IpAddress, TimeTicks, Counter64, Opaque and unknown tags.</summary>
    internal sealed class AsnRawValue : AsnValue
    {
        private readonly byte[] content;

        internal AsnRawValue(AsnType type, byte[] content) : base(type)
        {
            this.content = content;
        }

        public override string ToString()
        {
            switch (Type)
            {
                case AsnType.Null:
                    return string.Empty;
                case AsnType.IpAddress:
                    return string.Join(".", content.Select(b => b.ToString(CultureInfo.InvariantCulture)));
                case AsnType.TimeTicks:
                case AsnType.Counter64:
                    return content.Aggregate(0UL, (value, b) => value << 8 | b).ToString(CultureInfo.InvariantCulture);
                default:
                    return BitConverter.ToString(content).Replace("-", " ");
            }
        }
    }
}
