namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// Returns a bool decision for the given contract info.
    /// </summary>
    public delegate bool RiskStatemenetAction(ContractInfo info);
}
