/*
 * Builds a table that maps a pair of endpoints to alternative endpoints, read from the
 * "AddressExtend" file beside the executable. Each line has the form "host:port
 * host:port=host:port". Host parts that are not IP literals are resolved through DNS to their
 * first address. The left side becomes a normalized "ip:port ip:port" key and the right side an
 * IPEndPoint appended to that key's list. Callers test IsLoad, call Load, then query
 * GetExtendAddress with a key built in the same format.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace JALRITIA.DORVITEC.Trade
{
    static class AddressExtendConfig
    {
        const string FILE_NAME = "AddressExtend";

        /// <summary>
        /// Set only after the file has been read. When the file is absent, Load returns early and
        /// this stays false, so callers that test IsLoad call Load again.
        /// </summary>
        static bool isLoad = false;

        /// <summary>
        /// 是否已经加载
        /// </summary>
        public static bool IsLoad { get { return isLoad; } }
        /// <summary>
        /// Holds the endpoints for each normalized key in file order; lines with the same key add
        /// to one list.
        /// </summary>
        static Dictionary<string, List<System.Net.IPEndPoint>> dic = new Dictionary<string, List<System.Net.IPEndPoint>>();

        /// <summary>
        /// 加载配置
        /// </summary>
        public static void Load()
        {
            // The file is looked up in the executable's directory, not under UserConfig.HOME like
            // the other configuration files.
            FileInfo ff = new FileInfo(System.Windows.Forms.Application.ExecutablePath);
            string _Client_CurPath = ff.Directory.FullName + "\\";

            string file = _Client_CurPath + FILE_NAME;

            if (!File.Exists(file))
                return;
            using (Utils.ConfigLineReader clr = new Utils.ConfigLineReader(file))
            {
                string line;
                while (null != (line = clr.ReadLine()))
                {
                    // Only the first two pieces are used, so text after a second '=' is ignored. A
                    // line without '=' gives one piece and is skipped.
                    string[] content = line.Split(new string[] { "=" }, StringSplitOptions.None);
                    // An exception while handling a line, such as a key without a space (the [1]
                    // index below throws) or a non-numeric port, drops only that line and reading
                    // continues.
                    try
                    {
                        if (content.Length < 2)//参数长度错误
                        {
                            continue;
                        }
                         string key = content[0];
                        string value = content[1];

                        string[] keys = key.Split(' ')[0].Split(new string[] { ":" }, StringSplitOptions.None);
                        string[] keys2 = key.Split(' ')[1].Split(new string[] { ":" }, StringSplitOptions.None);

                        string[] vs = value.Split(new string[] { ":" }, StringSplitOptions.None);

                        string address1 = keys[0];
                        // A DNS failure is ignored and leaves the host name in the key, which then
                        // matches only a lookup made with that same name.
                        try
                        {
                            System.Net.IPAddress ip;
                            if (!System.Net.IPAddress.TryParse(address1, out ip))
                            {
                                System.Net.IPAddress[] ys = System.Net.Dns.GetHostAddresses(address1);

                                if (ys != null && ys.Length != 0)
                                {
                                    address1 = ys[0].ToString();
                                }
                            }
                        }
                        catch                    
                        {
                        }

                        int p = int.Parse(keys[1]);
                        string address2 = keys2[0];
                        try
                        {
                            System.Net.IPAddress ip;
                            if (!System.Net.IPAddress.TryParse(address2, out ip))
                            {
                                System.Net.IPAddress[] ad = System.Net.Dns.GetHostAddresses(address2);

                                if (ad != null && ad.Length != 0)
                                {
                                    address2 = ad[0].ToString();
                                }
                            }
                        }
                        catch
                        { }

                        int port = int.Parse(keys2[1]);


                        string vv = vs[0];
                        int vp = 0;
                        try
                        {
                            System.Net.IPAddress ip;
                            if (!System.Net.IPAddress.TryParse(vv, out ip))
                            {
                                System.Net.IPAddress[] add = System.Net.Dns.GetHostAddresses(vv);

                                if (add != null && add.Length != 0)
                                {
                                    vv = add[0].ToString();
                                }
                            }
                        }
                        catch
                        { }

                        vp = int.Parse(vs[1]);

                        string newKey = string.Format("{0}:{1} {2}:{3}", address1, p, address2, port);
                        // IPAddress.Parse needs a literal, so a target whose DNS lookup failed
                        // throws here and the line is dropped. Example: "A:80 B:8080=C:9000", with
                        // A, B and C as IP literals, stores C:9000 under the key "A:80 B:8080".
                        System.Net.IPEndPoint endPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(vv), vp);

                        if(!dic.ContainsKey(newKey))
                        dic[newKey] = new List<System.Net.IPEndPoint>();
                        dic[newKey].Add(endPoint);
                        
                    }
                    catch
                    { }
                }
            }

            isLoad = true;
        }

        /// <summary>
        /// 获取扩展地址，如果不存在或加载失败返回空
        /// </summary>
        /// <param name="key">要取得的key</param>
        /// <returns></returns>
        public static List<System.Net.IPEndPoint> GetExtendAddress(string key)
        {
            // Returns the stored list itself, or null when the key is absent or nothing was
            // loaded.
            if (dic.ContainsKey(key))
                return dic[key];
            else
                return null;
        }
    }
}
