/*
 * Maps a numeric result code to its display text. A fixed table holds the known codes.
 */
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 结果代码的说明文字
    /// </summary>
    internal static class Resources
    {
        private static readonly Dictionary<int, string> resultCodes = new Dictionary<int, string>
        {
            { 0, "成功" },
            { 10206, "持仓不足" },
            { 10210, "资金不足" },
            { 10220, "仓单不足" },
        };

        public static string GetResultCode(int code)
        {
            string text;
            // An unknown code falls back to the number itself, so 12345 gives "错误代码12345".
            return resultCodes.TryGetValue(code, out text) ? text : "错误代码" + code;
        }
    }
}
