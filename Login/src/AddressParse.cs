/*
 * Reads the LoginParse file beside the assembly and turns each line into an address mapping with a
 * key endpoint, a source endpoint and a target host and port. Every host that is not an IP literal
 * is looked up through DNS, and the first address returned replaces the name. A failed lookup
 * leaves the host as written. Any line that cannot be split or whose ports fail to parse is
 * dropped without notice. A missing file gives null, which callers must tell apart from an empty
 * array returned when no line is usable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using JALRITIA.Utils;

namespace JALRITIA.DORVITEC.Login
{
    internal class AddressParse
    {
        public const string IpPortFormat = "{0}:{1}";
        public const string ParseFilePath = "{0}LoginParse";
        private const string VALUE = " ";

        public string KeyIpPort { get; private set; }

        public string ParseIp { get; private set; }

        public int ParsePort { get; private set; }

        public string Key { get; private set; }

        public override string ToString()
        {
            // The parts are joined with no separator, so this text cannot be split back into its
            // fields.
            return Key + KeyIpPort + ParseIp + ParsePort.ToString();
        }

        public static AddressParse[] LoadParse()
        {
            FileInfo exeFile = new FileInfo(typeof(AddressParse).Assembly.Location);
            string baseDir = exeFile.Directory.FullName + "\\";
            List<AddressParse> parses = new List<AddressParse>();
            // The file is checked before it is opened, so a missing file returns null instead of
            // an array.
            if (!File.Exists(string.Format(ParseFilePath, baseDir)))
            {
                return null;
            }
            using (ConfigLineReader reader = new ConfigLineReader(string.Format(ParseFilePath, baseDir)))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Splitting on single spaces keeps empty fields, so two spaces after the key
                    // make fields[1] empty and the line is dropped. Fields after the second are
                    // ignored.
                    string[] fields = line.Split(new string[] { " " }, StringSplitOptions.None);
                    try
                    {
                        // A line is expected as "keyHost:keyPort srcHost:srcPort=tgtHost:tgtPort".
                        // Any missing part raises an index error here, which the outer catch
                        // swallows.
                        string keyAddress = fields[0];
                        string[] mapping = fields[1].Split(new string[] { "=" }, StringSplitOptions.None);
                        string[] sourceParts = mapping[0].Split(new string[] { ":" }, StringSplitOptions.None);
                        string[] targetParts = mapping[1].Split(new string[] { ":" }, StringSplitOptions.None);

                        IPAddress parsed;
                        string sourceHost = sourceParts[0];
                        try
                        {
                            // IP literals are kept as written and only names are resolved. A DNS
                            // exception is swallowed, so the name itself goes on into the result.
                            if (!IPAddress.TryParse(sourceHost, out parsed))
                            {
                                IPAddress[] resolved = Dns.GetHostAddresses(sourceHost);
                                if (resolved != null && resolved.Length != 0)
                                {
                                    sourceHost = resolved[0].ToString();
                                }
                            }
                        }
                        catch
                        {
                        }
                        // The port goes through int.Parse and back to text, so "081" is stored as
                        // "81"; a non-numeric port drops the line.
                        int sourcePort = int.Parse(sourceParts[1]);

                        string targetHost = targetParts[0];
                        try
                        {
                            if (!IPAddress.TryParse(targetHost, out parsed))
                            {
                                IPAddress[] resolved = Dns.GetHostAddresses(targetHost);
                                if (resolved != null && resolved.Length != 0)
                                {
                                    targetHost = resolved[0].ToString();
                                }
                            }
                        }
                        catch
                        {
                        }
                        int targetPort = int.Parse(targetParts[1]);

                        // The key port is used as text and is never parsed, unlike the source and
                        // target ports.
                        string[] keyParts = keyAddress.Split(new string[] { ":" }, StringSplitOptions.None);
                        string keyHost = keyParts[0];
                        try
                        {
                            if (!IPAddress.TryParse(keyHost, out parsed))
                            {
                                IPAddress[] resolved = Dns.GetHostAddresses(keyHost);
                                if (resolved != null && resolved.Length != 0)
                                {
                                    keyHost = resolved[0].ToString();
                                }
                            }
                        }
                        catch
                        {
                        }

                        parses.Add(new AddressParse
                        {
                            Key = string.Format(IpPortFormat, keyHost, keyParts[1]),
                            KeyIpPort = string.Format(IpPortFormat, sourceHost, sourcePort.ToString()),
                            ParseIp = targetHost,
                            ParsePort = targetPort
                        });
                    }
                    catch
                    {
                    }
                }
            }
            return parses.ToArray();
        }
    }
}
