using System;
using System.Text;

namespace JALRITIA.Utils
{
    /// <summary>
    /// Standard Base64: text is taken as UTF-8; byte arrays hold the ASCII Base64 characters.
    /// </summary>
    public static class Coder64
    {
        public static string Encode(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string Decode(string code)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(code));
        }

        public static byte[] Encode(byte[] data)
        {
            return Encoding.ASCII.GetBytes(Convert.ToBase64String(data));
        }

        public static byte[] Decode(byte[] code)
        {
            return Convert.FromBase64String(Encoding.ASCII.GetString(code));
        }
    }
}
