/*
 * Reads the Quotation file beside the assembly, where each line maps a key endpoint to a quotation
 * host and port written as "keyHost:keyPort=quoteHost:quotePort". Both hosts are resolved through
 * DNS when they are not IP literals, and the first address returned is used. A failed lookup
 * leaves the name unchanged. Lines with missing parts or a non-numeric quotation port are skipped.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using JALRITIA.Utils;

namespace JALRITIA.DORVITEC.Login
{
    internal class QuotationAddress
    {
        private const string FILE_NAME = "Quotation";
        public const string IpPortFormat = "{0}:{1}";

        public string Key { get; private set; }

        public string Ip { get; private set; }

        public int Port { get; private set; }

        public override string ToString()
        {
            return Key + Ip + Port.ToString();
        }

        public static QuotationAddress[] Load()
        {
            FileInfo exeFile = new FileInfo(typeof(QuotationAddress).Assembly.Location);
            string baseDir = exeFile.Directory.FullName + "\\";
            List<QuotationAddress> addresses = new List<QuotationAddress>();
            // Unlike AddressParse.LoadParse, this does not check that the file exists before the
            // reader is constructed.
            using (ConfigLineReader reader = new ConfigLineReader(baseDir + FILE_NAME))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Text after a second "=" is ignored, because only mapping[0] and mapping[1]
                    // are read.
                    string[] mapping = line.Split(new string[] { "=" }, StringSplitOptions.None);
                    try
                    {
                        string[] keyParts = mapping[0].Split(new string[] { ":" }, StringSplitOptions.None);
                        IPAddress parsed;
                        string keyHost = keyParts[0];
                        try
                        {
                            // If the lookup throws, the exception is swallowed and the key keeps
                            // the name as written, so it may not match keys that were resolved
                            // elsewhere.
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

                        string[] quotationParts = mapping[1].Split(new string[] { ":" }, StringSplitOptions.None);
                        string quotationHost = quotationParts[0];
                        try
                        {
                            if (!IPAddress.TryParse(quotationHost, out parsed))
                            {
                                IPAddress[] resolved = Dns.GetHostAddresses(quotationHost);
                                if (resolved != null && resolved.Length != 0)
                                {
                                    quotationHost = resolved[0].ToString();
                                }
                            }
                        }
                        catch
                        {
                        }

                        addresses.Add(new QuotationAddress
                        {
                            Key = string.Format(IpPortFormat, keyHost, keyParts[1]),
                            Ip = quotationHost,
                            Port = int.Parse(quotationParts[1])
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
