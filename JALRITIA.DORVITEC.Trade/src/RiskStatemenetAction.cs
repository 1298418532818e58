namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// Asks whether the contract's risk statement is accepted (Datas.RiskStatemenetChecker).
    /// </summary>
    public delegate bool RiskStatemenetAction(ContractInfo info);
}
