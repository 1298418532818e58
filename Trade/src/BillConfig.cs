/*
 * Reads the bill settings for a given language into a Config. The four known keys fill the typed
 * properties, and every other key goes into a dictionary read through the indexer. When the
 * address extension table has an entry for the pair of the auth endpoint and a URL's endpoint,
 * that URL is pointed at the first extended endpoint. AddressExtendConfig is loaded first so the
 * lookups can find entries.
 */
using System;
using System.Collections.Generic;
using System.Net;
using JALRITIA.DORVITEC.Trade.Controls;
using JALRITIA.DORVITEC.Trade.Data;
using JALRITIA;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 账单配置读取类
    /// </summary>
    static class BillConfig
    {
        const string FILE = "{0}/Bill";
        const string URL = "URL";
        const string URL_PARAMS = "URL_PARAMS";
        const string DOWNLOAD = "DOWNLOAD";
        const string DOWNLOAD_PARAMS = "DOWNLOAD_PARAMS";

        /// <summary>
        /// 载入
        /// </summary>
        /// <returns></returns>
        public static IBillConfig Load(string language,IPEndPoint authIpp)
        {
            if (!AddressExtendConfig.IsLoad)
                AddressExtendConfig.Load();

            Config config = new Config();
            try
            {
                // The path is HOME followed by "{language}/Bill", so each language has its own
                // folder.
                ConfigurationLoader.LoadConfig(UserConfig.HOME + string.Format(FILE, language), p =>
                {
                    config.Url = p[URL];
                    config.UrlParams = p[URL_PARAMS];
                    config.DownloadUrl = p[DOWNLOAD];
                    config.DOwnloadParams = p[DOWNLOAD_PARAMS];
                    foreach (KeyValuePair<string, string> i in p)
                    {
                        if (i.Key.Equals(URL) || i.Key.Equals(URL_PARAMS) || i.Key.Equals(DOWNLOAD) || i.Key.Equals(DOWNLOAD_PARAMS))
                            continue;
                        config[i.Key] = i.Value;
                    }
                    IPEndPoint addr = ToolsMethod.GetAddressFromUrl(config.Url);

                    var list = AddressExtendConfig.GetExtendAddress(string.Format("{0}:{1} {2}:{3}", authIpp.Address.ToString(), authIpp.Port.ToString(), addr.Address.ToString(), addr.Port.ToString()));
                    if (null != list && list.Count>0)
                        config.Url = config.Url.Replace(string.Format("{0}:{1}", addr.Address.ToString(), addr.Port.ToString()),
                            string.Format("{0}:{1}", list[0].Address.ToString(), list[0].Port.ToString()));


                    // The same rewrite is applied on its own to DownloadUrl, with the same
                    // requirement on its form.
                    addr = ToolsMethod.GetAddressFromUrl(config.DownloadUrl);
    
                    list = AddressExtendConfig.GetExtendAddress(string.Format("{0}:{1} {2}:{3}", authIpp.Address.ToString(), authIpp.Port.ToString(), addr.Address.ToString(), addr.Port.ToString()));
                    if (null != list && list.Count > 0)
                        config.DownloadUrl = config.DownloadUrl.Replace(string.Format("{0}:{1}", addr.Address.ToString(), addr.Port.ToString()),
                            string.Format("{0}:{1}", list[0].Address.ToString(), list[0].Port.ToString()));

                              
                });
            }
            catch
            {
                    // Any failure, including a missing file or a malformed URL, is replaced by
                    // this one message and the original exception is lost.
                    throw new Exception("账单配置读取错误");
            }
            return config;
        }

        /// <summary>
        /// 账单配置
        /// </summary>
        class Config : IBillConfig
        {
            /// <summary>
            /// 查询地址
            /// </summary>
            public string Url { get; set; }

            /// <summary>
            /// 查询地址参数
            /// </summary>
            public string UrlParams { get; set; }

            /// <summary>
            /// 下载地址
            /// </summary>
            public string DownloadUrl { get; set; }

            /// <summary>
            /// 下载地址参数
            /// </summary>
            public string DOwnloadParams { get; set; }

            /// <summary>
            /// 保存其他信息
            /// </summary>
            Dictionary<string, string> dic = new Dictionary<string, string>();

            /// <summary>
            /// 其他信息
            /// </summary>
            public string this[string key]
            {
                get
                {
                    string value;
                    lock (dic)
                    {
                        // An unknown key returns the key itself rather than null, so a missing
                        // entry reads as its own name.
                        if (!dic.TryGetValue(key, out value))
                            value = key;
                    }
                    return value;
                }
                set
                {
                    lock (dic)
                    {
                        dic[key] = value;
                    }
                }
            }
        }
    }
}
