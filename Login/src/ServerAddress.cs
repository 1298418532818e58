/*
 * Loads the list of login servers from the Login file in the language folder beside the assembly,
 * one "host:port name" entry per line. The host is resolved to an IPAddress, and the raw
 * "host:port" text is kept as the key.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using JALRITIA.Utils;

namespace JALRITIA.DORVITEC.Login
{
    internal class ServerAddress
    {
        public const string FilePath = "{0}{1}/Login";

        public IPAddress IP { get; private set; }

        public int Port { get; private set; }

        public string Name { get; private set; }

        /// <summary>
        /// Load never sets this, so ToString shows only Name until a caller assigns it.
        /// </summary>
        public string Describe { get; set; }

        public string Key { get; set; }

        public override string ToString()
        {
            return Name + Describe;
        }

        public static ServerAddress[] Load(string language)
        {
            FileInfo exeFile = new FileInfo(typeof(ServerAddress).Assembly.Location);
            string baseDir = exeFile.Directory.FullName + "\\";
            List<ServerAddress> addresses = new List<ServerAddress>();
            // For language "en", the path is the assembly folder, then "en/Login".
            using (ConfigLineReader reader = new ConfigLineReader(string.Format(FilePath, baseDir, language)))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Splitting on single spaces means only the first word after the address
                    // becomes Name, and any later words are ignored.
                    string[] fields = line.Split(new string[] { " " }, StringSplitOptions.None);
                    try
                    {
                        string[] hostPort = fields[0].Split(new string[] { ":" }, StringSplitOptions.None);
                        IPAddress parsed;
                        string host = hostPort[0];
                        try
                        {
                            if (!IPAddress.TryParse(host, out parsed))
                            {
                                IPAddress[] resolved = Dns.GetHostAddresses(host);
                                if (resolved != null && resolved.Length != 0)
                                {
                                    host = resolved[0].ToString();
                                }
                            }
                        }
                        catch
                        {
                        }
                        // IPAddress.Parse throws when a name could not be resolved, and that line
                        // is then skipped. Key keeps the unresolved "host:port" text, while IP
                        // holds the resolved address.
                        addresses.Add(new ServerAddress
                        {
                            IP = IPAddress.Parse(host),
                            Port = int.Parse(hostPort[1]),
                            Key = fields[0],
                            Name = fields[1]
                        });
                    }
                    catch
                    {
                    }
                }
            }
            return addresses.ToArray();
        }
    }
}
