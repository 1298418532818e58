namespace JALRITIA.Utils
{
    /// <summary>
    /// Keyed code used by the ticket check: each byte is XORed with the key byte at the same
    /// position, the key repeating. Applying it twice with the same key gives the data back.
    /// </summary>
    public static class Coder
    {
        public static byte[] Code(byte[] data, byte[] key)
        {
            byte[] result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
                result[i] = key.Length == 0 ? data[i] : (byte)(data[i] ^ key[i % key.Length]);
            return result;
        }
    }
}
