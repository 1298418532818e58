using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using JALRITIA.Utils;

namespace JALRITIA.Net
{
    /// <summary>
    /// Fields keyed by decimal string tags ("35", "749", ...). Every value travels as a string, or
    /// as a DataGroup (nested rows). Typed getters parse the string; an absent field reads as
    /// null (GetString, GetGroup, indexer) or as the type's default (0, false, DateTime.MinValue).
    /// Bools are "1"/"0"; dates are Java milliseconds since 1970 UTC, read back as local time.
    /// </summary>
    public class FieldMap
    {
        internal readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        public object this[string tag]
        {
            get
            {
                object v;
                return tag != null && fields.TryGetValue(tag, out v) ? v : null;
            }
        }

        public string GetString(string tag)
        {
            return this[tag] as string;
        }

        public int GetInt(string tag)
        {
            string v = GetString(tag);
            return string.IsNullOrEmpty(v) ? 0 : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public long GetLong(string tag)
        {
            string v = GetString(tag);
            return string.IsNullOrEmpty(v) ? 0L : long.Parse(v, CultureInfo.InvariantCulture);
        }

        public double GetDouble(string tag)
        {
            string v = GetString(tag);
            return string.IsNullOrEmpty(v) ? 0d : double.Parse(v, CultureInfo.InvariantCulture);
        }

        public float GetFloat(string tag)
        {
            string v = GetString(tag);
            return string.IsNullOrEmpty(v) ? 0f : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public bool GetBool(string tag)
        {
            string v = GetString(tag);
            return v == "1" || "true".Equals(v, StringComparison.OrdinalIgnoreCase);
        }

        public DateTime GetDate(string tag)
        {
            string v = GetString(tag);
            return string.IsNullOrEmpty(v) ? DateTime.MinValue : new DateTime(ToolUtils.JavaMillisecondToCShapTicks(GetLong(tag)));
        }

        public DataGroup GetGroup(string tag)
        {
            return this[tag] as DataGroup;
        }

        /// <summary>A null value removes the field.</summary>
        internal void Put(string tag, object value)
        {
            if (value == null)
                fields.Remove(tag);
            else
                fields[tag] = value;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            foreach (var kv in fields)
                sb.Append(sb.Length > 1 ? ", " : "").Append(kv.Key).Append('=').Append(kv.Value);
            return sb.Append('}').ToString();
        }
    }

    /// <summary>
    /// One row of a message body or group (the message header is one too). Setters are fluent.
    /// </summary>
    public class DataRow : FieldMap
    {
        public DataRow SetString(string tag, string value)
        {
            Put(tag, value);
            return this;
        }

        public DataRow SetInt(string tag, int value)
        {
            return SetString(tag, value.ToString(CultureInfo.InvariantCulture));
        }

        public DataRow SetLong(string tag, long value)
        {
            return SetString(tag, value.ToString(CultureInfo.InvariantCulture));
        }

        public DataRow SetBool(string tag, bool value)
        {
            return SetString(tag, value ? "1" : "0");
        }

        public DataRow SetDate(string tag, DateTime value)
        {
            return SetLong(tag, Packet.ToJavaMillis(value));
        }

        public DataRow SetGroup(string tag, DataGroup group)
        {
            Put(tag, group);
            return this;
        }
    }
}
