using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JALRITIA.Net
{
    /// <summary>
    /// A header (tag → string) and a body of rows. A received message has its header read at
    /// once; the body is decoded by ParseBody, which any row access also runs first.
    /// </summary>
    /// <remarks>
    /// Wire form of one message (a frame): int32 payload length, then the payload = header map,
    /// body group. A map is int32 field count, then per field: tag string, one kind byte
    /// (0 = string value, 1 = group) and the string or group. A group is int32 row count, then
    /// each row as a map. Integers are little-endian; strings are BinaryWriter strings
    /// (7-bit encoded byte length + UTF-8).
    /// </remarks>
    public class Message : DataGroup
    {
        private static readonly Encoding Utf8 = new UTF8Encoding(false);
        private const int MaxFrame = 64 << 20;

        private byte[] body;
        private int bodyOffset;

        public Message()
        {
            Header = new DataRow();
        }

        public DataRow Header { get; private set; }

        public bool IsEmpty
        {
            get { return Count == 0; }
        }

        internal override List<DataRow> Rows
        {
            get
            {
                ParseBody();
                return base.Rows;
            }
        }

        /// <summary>Decodes the received body into rows; later calls do nothing.</summary>
        public void ParseBody()
        {
            lock (this)
            {
                if (body == null)
                    return;
                byte[] b = body;
                body = null;
                ReadGroup(new BinaryReader(new MemoryStream(b, bodyOffset, b.Length - bodyOffset), Utf8), this);
            }
        }

        public override string ToString()
        {
            return Header + " " + base.ToString();
        }

        /// <summary>The whole frame: length prefix and payload.</summary>
        internal byte[] Pack()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter w = new BinaryWriter(ms, Utf8);
            w.Write(0);
            WriteMap(w, Header);
            WriteGroup(w, this);
            w.Flush();
            byte[] frame = ms.ToArray();
            System.BitConverter.GetBytes(frame.Length - 4).CopyTo(frame, 0);
            return frame;
        }

        internal static int FrameLength(byte[] prefix)
        {
            int n = System.BitConverter.ToInt32(prefix, 0);
            if (n < 0 || n > MaxFrame)
                throw new InvalidDataException("Bad frame length " + n);
            return n;
        }

        internal static Message Unpack(byte[] payload)
        {
            Message m = new Message();
            BinaryReader r = new BinaryReader(new MemoryStream(payload), Utf8);
            ReadMap(r, m.Header);
            m.bodyOffset = (int)r.BaseStream.Position;
            m.body = payload;
            return m;
        }

        private static void WriteMap(BinaryWriter w, FieldMap map)
        {
            w.Write(map.fields.Count);
            foreach (var kv in map.fields)
            {
                w.Write(kv.Key);
                DataGroup group = kv.Value as DataGroup;
                w.Write((byte)(group == null ? 0 : 1));
                if (group == null)
                    w.Write((string)kv.Value);
                else
                    WriteGroup(w, group);
            }
        }

        private static void WriteGroup(BinaryWriter w, DataGroup group)
        {
            w.Write(group.Count);
            foreach (DataRow row in group)
                WriteMap(w, row);
        }

        private static void ReadMap(BinaryReader r, FieldMap map)
        {
            for (int n = r.ReadInt32(); n > 0; n--)
            {
                string tag = r.ReadString();
                byte kind = r.ReadByte();
                if (kind == 0)
                    map.Put(tag, r.ReadString());
                else if (kind == 1)
                {
                    DataGroup group = new DataGroup();
                    ReadGroup(r, group);
                    map.Put(tag, group);
                }
                else
                    throw new InvalidDataException("Bad field kind " + kind);
            }
        }

        private static void ReadGroup(BinaryReader r, DataGroup group)
        {
            for (int n = r.ReadInt32(); n > 0; n--)
                ReadMap(r, group.NewRow());
        }
    }
}
