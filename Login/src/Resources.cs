/*
 * Looks up the message text for a result code; an unknown code gives a generic label followed by
 * the number.
 */
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Login
{
    /// <summary>
    /// 结果代码（应答头 749）的说明文字
    /// </summary>
    internal static class Resources
    {
        private static readonly Dictionary<int, string> resultCodes = new Dictionary<int, string>
        {
            { 10001, "验证码错误" },
            { 10002, "用户名或密码错误" },
        };

        public static string GetResultCode(int code)
        {
            string text;
            return resultCodes.TryGetValue(code, out text) ? text : "错误代码" + code;
        }
    }
}
