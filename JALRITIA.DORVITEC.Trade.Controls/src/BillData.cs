using JALRITIA.DORVITEC.Trade.Data;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 账单本地保存位置
    /// </summary>
    public static class BillData
    {
        private const string REPORTS = "data/{0}/Reports/";

        /// <summary>
        /// The user's reports folder, ending with '/': HOME + "data/{userId}/Reports/".
        /// </summary>
        public static string GetReportsHome(string userId)
        {
            return UserConfig.HOME + string.Format(REPORTS, userId);
        }
    }
}
