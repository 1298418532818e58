/*
 * Holds an expected data length and the count received so far, both settable only inside this
 * assembly.
 */
namespace JALRITIA.DORVITEC.Trade
{
    public class DataParsingParams
    {
        public int DataLength { get; internal set; }
        public int LengthReceived { get; internal set; }
    }
}
