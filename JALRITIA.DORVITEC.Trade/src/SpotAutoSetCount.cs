namespace JALRITIA.DORVITEC.Trade
{
    /// <summary>
    /// How many automatic spot settings are in use, and the limit (message 149).
    /// </summary>
    public class SpotAutoSetCount
    {
        public int Count { get; set; }
        public int Limit { get; set; }
    }
}
