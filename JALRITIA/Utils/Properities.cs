using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JALRITIA.Utils
{
    /// <summary>
    /// Settings read from a "key=value" file (one pair a line, UTF-8; blank lines and lines
    /// starting with '#' or '!' are skipped). A missing key makes the indexer throw.
    /// </summary>
    public class Properities : Dictionary<string, string>
    {
        public void ReLoad(string path)
        {
            Clear();
            foreach (string raw in File.ReadAllLines(path, Encoding.UTF8))
            {
                string line = raw.Trim();
                int eq = line.IndexOf('=');
                if (line.Length == 0 || line[0] == '#' || line[0] == '!' || eq < 0)
                    continue;
                this[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }
    }
}
