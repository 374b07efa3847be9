// Stand-in for the outside library SyveBex.NetflowAnalyser.Snmp, which can't be had here:
// an SNMPv2c message and its BER (X.690) encoding and decoding, written from the model's calls only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SyveBex.NetflowAnalyser.Snmp
{
    public sealed class SnmpMessage
    {
        private const byte SequenceTag = 0x30;
        private readonly SnmpVersion version;
        private readonly string community;

        internal SnmpMessage(SnmpVersion version, string community, Pdu pdu)
        {
            this.version = version;
            this.community = community;
            Pdu = pdu;
        }

        public Pdu Pdu { get; private set; }

        public byte[] GetBytes()
        {
            var bindings = new MemoryStream();
            foreach (VariableBinding binding in Pdu.VariableBindings)
            {
                byte[] name = Tlv((byte)AsnType.ObjectIdentifier, EncodeOid(binding.Name.Value));
                byte[] value = Tlv((byte)AsnType.Null, new byte[0]);
                byte[] pair = Tlv(SequenceTag, Concat(name, value));
                bindings.Write(pair, 0, pair.Length);
            }
            int[] header = Pdu.HeaderFields;
            byte[] pdu = Tlv((byte)Pdu.Type, Concat(
                EncodeInteger(unchecked((int)Pdu.RequestId)),
                EncodeInteger(header[0]),
                EncodeInteger(header[1]),
                Tlv(SequenceTag, bindings.ToArray())));
            return Tlv(SequenceTag, Concat(
                EncodeInteger((int)version),
                Tlv((byte)AsnType.OctetString, Encoding.UTF8.GetBytes(community)),
                pdu));
        }

        /// <summary>Decodes a Response message; throws only <see cref="InvalidOperationException"/>.</summary>
        public static SnmpMessage Parse(byte[] data)
        {
            try
            {
                var reader = new BerReader(data, 0, data.Length);
                BerReader message = reader.Enter(SequenceTag);
                int version = message.ReadInteger();
                if (version != 0 && version != 1)
                {
                    throw new InvalidOperationException("Unsupported SNMP version " + version);
                }
                string community = Encoding.UTF8.GetString(message.Read((byte)AsnType.OctetString));
                BerReader pdu = message.Enter((byte)PduType.Response);
                uint requestId = unchecked((uint)pdu.ReadInteger());
                var errorStatus = (ErrorStatus)pdu.ReadInteger();
                pdu.ReadInteger();
                BerReader list = pdu.Enter(SequenceTag);
                var bindings = new List<VariableBinding>();
                while (!list.AtEnd)
                {
                    BerReader pair = list.Enter(SequenceTag);
                    var name = new AsnObjectIdentifier(DecodeOid(pair.Read((byte)AsnType.ObjectIdentifier)));
                    byte tag;
                    byte[] content = pair.ReadAny(out tag);
                    bindings.Add(new VariableBinding(name, DecodeValue(tag, content)));
                }
                return new SnmpMessage((SnmpVersion)version, community,
                    new Pdu(PduType.Response, requestId, errorStatus, bindings));
            }
            catch (InvalidOperationException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("Malformed SNMP message.", e);
            }
        }

        private static AsnValue DecodeValue(byte tag, byte[] content)
        {
            switch ((AsnType)tag)
            {
                case AsnType.Integer:
                    return new AsnInteger(DecodeInteger(content));
                case AsnType.OctetString:
                    return new AsnOctetString(content);
                case AsnType.ObjectIdentifier:
                    return new AsnObjectIdentifier(DecodeOid(content));
                case AsnType.Gauge32:
                    return new AsnGauge(unchecked((uint)DecodeUnsigned(content)));
                case AsnType.Counter32:
                    return new AsnCounter(unchecked((uint)DecodeUnsigned(content)));
                case AsnType.NoSuchObject:
                case AsnType.NoSuchInstance:
                case AsnType.EndOfMibView:
                    return new SnmpV2Error((AsnType)tag);
                default:
                    return new AsnRawValue((AsnType)tag, content);
            }
        }

        private static int DecodeInteger(byte[] content)
        {
            if (content.Length == 0)
            {
                throw new InvalidOperationException("Empty INTEGER.");
            }
            long value = (sbyte)content[0];
            for (int i = 1; i < content.Length; i++)
            {
                value = value << 8 | content[i];
            }
            return unchecked((int)value);
        }

        private static ulong DecodeUnsigned(byte[] content)
        {
            ulong value = 0;
            foreach (byte b in content)
            {
                value = value << 8 | b;
            }
            return value;
        }

        private static int[] DecodeOid(byte[] content)
        {
            if (content.Length == 0)
            {
                throw new InvalidOperationException("Empty OBJECT IDENTIFIER.");
            }
            var arcs = new List<int>();
            ulong arc = 0;
            foreach (byte b in content)
            {
                arc = arc << 7 | (uint)(b & 0x7F);
                if ((b & 0x80) == 0)
                {
                    if (arcs.Count == 0)
                    {
                        ulong first = Math.Min(arc / 40, 2);
                        arcs.Add((int)first);
                        arcs.Add(unchecked((int)(uint)(arc - first * 40)));
                    }
                    else
                    {
                        arcs.Add(unchecked((int)(uint)arc));
                    }
                    arc = 0;
                }
            }
            return arcs.ToArray();
        }

        private static byte[] EncodeOid(int[] arcs)
        {
            var output = new MemoryStream();
            uint head = arcs.Length > 1 ? (uint)arcs[0] * 40 + unchecked((uint)arcs[1]) : (uint)arcs[0] * 40;
            WriteBase128(output, head);
            for (int i = 2; i < arcs.Length; i++)
            {
                WriteBase128(output, unchecked((uint)arcs[i]));
            }
            return output.ToArray();
        }

        private static void WriteBase128(Stream output, uint arc)
        {
            var groups = new Stack<byte>();
            groups.Push((byte)(arc & 0x7F));
            for (arc >>= 7; arc != 0; arc >>= 7)
            {
                groups.Push((byte)(0x80 | (arc & 0x7F)));
            }
            foreach (byte b in groups)
            {
                output.WriteByte(b);
            }
        }

        private static byte[] EncodeInteger(int value)
        {
            var bytes = new List<byte>();
            bytes.Add((byte)value);
            while ((value >= 0x80 || value < -0x80) && bytes.Count < 4)
            {
                value >>= 8;
                bytes.Insert(0, (byte)value);
            }
            return Tlv((byte)AsnType.Integer, bytes.ToArray());
        }

        private static byte[] Tlv(byte tag, byte[] content)
        {
            var output = new MemoryStream();
            output.WriteByte(tag);
            int length = content.Length;
            if (length < 0x80)
            {
                output.WriteByte((byte)length);
            }
            else
            {
                var lengthBytes = new Stack<byte>();
                for (; length != 0; length >>= 8)
                {
                    lengthBytes.Push((byte)length);
                }
                output.WriteByte((byte)(0x80 | lengthBytes.Count));
                foreach (byte b in lengthBytes)
                {
                    output.WriteByte(b);
                }
            }
            output.Write(content, 0, content.Length);
            return output.ToArray();
        }

        private static byte[] Concat(params byte[][] parts)
        {
            var output = new MemoryStream();
            foreach (byte[] part in parts)
            {
                output.Write(part, 0, part.Length);
            }
            return output.ToArray();
        }

        /// <summary>Reads definite-length TLVs from a slice of a datagram.</summary>
        private sealed class BerReader
        {
            private readonly byte[] data;
            private readonly int end;
            private int position;

            public BerReader(byte[] data, int start, int end)
            {
                this.data = data;
                position = start;
                this.end = end;
            }

            public bool AtEnd
            {
                get { return position >= end; }
            }

            public int ReadInteger()
            {
                return DecodeInteger(Read((byte)AsnType.Integer));
            }

            public byte[] Read(byte expectedTag)
            {
                byte tag;
                byte[] content = ReadAny(out tag);
                if (tag != expectedTag)
                {
                    throw new InvalidOperationException(string.Format("Expected tag 0x{0:X2}, found 0x{1:X2}.", expectedTag, tag));
                }
                return content;
            }

            public byte[] ReadAny(out byte tag)
            {
                int length = ReadHeader(out tag);
                var content = new byte[length];
                Array.Copy(data, position, content, 0, length);
                position += length;
                return content;
            }

            public BerReader Enter(byte expectedTag)
            {
                byte tag;
                int length = ReadHeader(out tag);
                if (tag != expectedTag)
                {
                    throw new InvalidOperationException(string.Format("Expected tag 0x{0:X2}, found 0x{1:X2}.", expectedTag, tag));
                }
                var inner = new BerReader(data, position, position + length);
                position += length;
                return inner;
            }

            private int ReadHeader(out byte tag)
            {
                if (position + 2 > end)
                {
                    throw new InvalidOperationException("Truncated SNMP message.");
                }
                tag = data[position++];
                int length = data[position++];
                if (length == 0x80)
                {
                    throw new InvalidOperationException("Indefinite lengths are not supported.");
                }
                if (length > 0x80)
                {
                    int count = length & 0x7F;
                    if (count > 3)
                    {
                        throw new InvalidOperationException("Length too long.");
                    }
                    length = 0;
                    for (int i = 0; i < count; i++)
                    {
                        if (position >= end)
                        {
                            throw new InvalidOperationException("Truncated SNMP message.");
                        }
                        length = length << 8 | data[position++];
                    }
                }
                if (position + length > end)
                {
                    throw new InvalidOperationException("Truncated SNMP message.");
                }
                return length;
            }
        }
    }
}
