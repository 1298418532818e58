/*
 * Hashes either a string's UTF-8 bytes or a whole file's bytes with the framework MD5; both public
 * methods end in Hex.
 */
using System.IO;
using System.Text;

namespace JALRITIA.Utils
{
    /// <summary>
    /// MD5 digests as 32 lower-case hex characters (text is taken as UTF-8).
    /// </summary>
    public static class MD5
    {
        public static string Code32(string text)
        {
            return Hex(Encoding.UTF8.GetBytes(text));
        }

        public static string FileCode32(string path)
        {
            return Hex(File.ReadAllBytes(path));
        }

        private static string Hex(byte[] data)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                StringBuilder sb = new StringBuilder(32);
                // x2 writes each of the 16 digest bytes as two zero-padded lower-case hex digits,
                // which gives 32 characters.
                foreach (byte b in md5.ComputeHash(data))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }
    }
}
