/*
 * Loads a Properities object from the file and passes it to the callback synchronously, so
 * exceptions from reading or from the callback reach the caller.
 */
using System;
using JALRITIA.Utils;

namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// 配置文件载入
    /// </summary>
    static class ConfigurationLoader
    {
        /// <summary>
        /// 载入配置文件
        /// </summary>
        /// <param name="fileName">配置文件名</param>
        public static void LoadConfig(string fileName, Action<Properities> callback)
        {
            Properities properities = new Properities();
            properities.ReLoad(fileName);
            
                callback.Invoke(properities);
        }
    }
}
