namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 结果代码; any other value is an error code, shown through Resources.GetResultCode.
    /// </summary>
    public enum ResultCode
    {
        NO_ERROR = 0,
    }
}
