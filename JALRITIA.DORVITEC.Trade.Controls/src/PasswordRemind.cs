namespace JALRITIA.DORVITEC.Trade.Controls
{
    /// <summary>
    /// 修改密码提醒周期. PasswordRemindData stores the integer value, so the order is fixed.
    /// </summary>
    public enum PasswordRemind
    {
        PerDay,
        TwoDay,
        ThreeDay,
        FourDay,
        PerWeek,
        TwoWeek,
        ThreeWeek,
        PerMonth,
        TwoMonth,
        ThreeMonth,
        FourMonth,
        FiveMonth,
        HalfYear,
        PerYear,
    }
}
