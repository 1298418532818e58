namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 账单配置 (the Bill settings file, read by the trade client)
    /// </summary>
    public interface IBillConfig
    {
        /// <summary>
        /// 查询地址
        /// </summary>
        string Url { get; }

        /// <summary>
        /// 查询地址参数, a format with {0} operator id, {1} password, {2} path and {3} member id
        /// </summary>
        string UrlParams { get; }

        /// <summary>
        /// 下载地址
        /// </summary>
        string DownloadUrl { get; }

        /// <summary>
        /// 报表名称 by file name
        /// </summary>
        string this[string key] { get; }
    }
}
