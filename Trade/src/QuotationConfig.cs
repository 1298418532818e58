using System;
using System.Net;

namespace JALRITIA.DORVITEC.Trade
{
    using System.Collections.Generic;
    using Data;
    using JALRITIA;

    /// <summary>
    /// 行情服务器配置
    /// </summary>
    class QuotationConfig : List<IPEndPoint>
    {
        /// <summary>
        /// 配置文件名
        /// </summary>
        const string FILE_NAME = "Quotation";

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        private QuotationConfig()
        {
        }

        /// <summary>
        /// 装入配置
        /// </summary>
        public static QuotationConfig Load()
        {
            QuotationConfig config = new QuotationConfig();

            // Each value is expected as "host:port"; a host name is resolved through DNS and
            // only its first returned address is kept.
            ConfigurationLoader.LoadConfig(UserConfig.HOME + FILE_NAME, p =>
            {
                foreach (var i in p)
                {
                    int index = i.Value.IndexOf(':');

                    IPAddress ip_address;
                    // A value without ':' gives an index of -1, so Substring throws here and
                    // the load fails with that exception.
                    string ip = i.Value.Substring(0, index);

                    try
                    {
                        if (!IPAddress.TryParse(ip, out ip_address))
                        {
                            IPAddress[] address = Dns.GetHostAddresses(ip);

                            if (address != null && address.Length != 0)
                            {
                                ip = address[0].ToString();
                            }
                            else
                                throw new Exception("检查行情连接地址错误,请确认DNS是否配置正确");
                        }
                    }
                    catch (Exception ex)
                    {
                        // The rethrow keeps only the message, which reaches the caller of Load.
                        throw new Exception(ex.Message);
                    }
                    // Entries are added in file order, so the first usable server comes from
                    // the first line of the file.
                    config.Add(new IPEndPoint(IPAddress.Parse(ip), int.Parse(i.Value.Substring(index + 1))));
                }
            });

            return config;
        }

        #endregion
    }
}
