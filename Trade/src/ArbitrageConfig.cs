/*
 * Holds the arbitrage settings read from a properties file under UserConfig.HOME. The static
 * constructor calls Load, so the first use of the class reads the file, and ConfigData exposes the
 * three values.
 */
using System;
using System.IO;

using JALRITIA.DORVITEC.Trade.Data;


namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 套利设置
    /// </summary>
    public static class ArbitrageConfig
    {
        const string FILE_NAME = "DORVITEC.ArbitrageConfig.properties";
        /// <summary>
        /// 套利服务器地址
        /// </summary>
        const string IP_PORT = "IpPort";

        /// <summary>
        /// 检查拥有的商品
        /// </summary>
        const string CHECK_INFO = "CheckInfo";

        /// <summary>
        /// 用户输入可以显示可以落单的商品
        /// </summary>
        const string SHOW_INFO = "ShowInfo";


        static bool isLoad = false;


        /// <summary>
        /// 是否已经加载
        /// </summary>
        public static bool IsLoad { get { return isLoad; } }

        public static Config ConfigData = null;

        static ArbitrageConfig()
        {
            // An exception from Load here surfaces as a TypeInitializationException on first
            // access to the class.
            Load();
        }

        /// <summary>
        /// 加载配置
        /// </summary>
        public static void Load()
        {
            if (isLoad)
                return;
            // If the file is missing, ConfigData is a fresh Config with null values and isLoad
            // stays false, so a later Load tries again and replaces ConfigData.
            ConfigData = new Config();
            try
            {
                string configPath = UserConfig.HOME + FILE_NAME;
                if (File.Exists(configPath))
                {
                    ConfigurationLoader.LoadConfig(configPath, p =>
                    {
                        ConfigData.IpPort = p[IP_PORT];
                        ConfigData.CheckInfo = p[CHECK_INFO];
                        ConfigData.ShowInfo = p[SHOW_INFO];
                    });
                    isLoad = true;
                }
            }
            catch
            {
                // The original exception is discarded; the message carries only the file name.
                throw new Exception("Load Config Error!" + FILE_NAME);
            }
        }

        public class Config
        {
            public string IpPort { get; set; }
            public string CheckInfo { get; set; }
            public string ShowInfo { get; set; }
        }
    }
}
