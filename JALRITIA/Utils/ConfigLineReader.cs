using System;
using System.IO;
using System.Text;

namespace JALRITIA.Utils
{
    /// <summary>
    /// Reads a settings file line by line; ReadLine returns null at the end.
    /// </summary>
    public class ConfigLineReader : IDisposable
    {
        private readonly StreamReader reader;

        public ConfigLineReader(string path) : this(Encoding.UTF8, path) { }

        public ConfigLineReader(Encoding encoding, string path)
        {
            reader = new StreamReader(path, encoding, true);
        }

        public string ReadLine()
        {
            return reader.ReadLine();
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
