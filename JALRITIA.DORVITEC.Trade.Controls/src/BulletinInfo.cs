/*
 * Holds one bulletin with read and pop-up flags, and converts it to a NUL-separated string of nine
 * fields and back; each new instance takes its Id from the shared static sequence's Next value.
 */
using System;

namespace JALRITIA.DORVITEC.Trade.Controls
{
    public class BulletinInfo
    {
        public string Id { get; internal set; }

        public BulletinType BulletinType { get; private set; }

        public string ExchangeId { get; private set; }

        public string ContractId { get; private set; }

        public string Title { get; private set; }

        public string Text { get; private set; }

        public DateTime DateTime { get; private set; }

        public bool IsRead { get; set; }

        public bool IsPop { get; set; }

        private static Sequene sequence = new Sequene();

        public BulletinInfo(BulletinType type, string exchangeId, string contractId, string title, string text, DateTime time, bool read, bool isPop)
        {
            // Parse still runs this constructor, then replaces the Id through the internal setter.
            Id = sequence.Next.ToString();
            BulletinType = type;
            ExchangeId = exchangeId;
            ContractId = contractId;
            Title = title;
            Text = text;
            DateTime = time;
            IsRead = read;
            IsPop = isPop;
        }

        public override string ToString()
        {
            // The field order must match the indices Parse reads; the time is written as ticks and
            // the flags as "1" or "0".
            return string.Format("{0}\0{1}\0{2}\0{3}\0{4}\0{5}\0{6}\0{7}\0{8}", Id, (int)BulletinType, ExchangeId, ContractId, Title, Text, DateTime.Ticks.ToString(), IsRead ? "1" : "0", IsPop ? "1" : "0");
        }

        public static BulletinInfo Parse(string text)
        {
            string[] ss = text.Split(new string[] { "\0" }, StringSplitOptions.None);
            // Any text that does not split into exactly nine parts returns null instead of
            // throwing.
            if (ss.Length != 9)
                return null;

            // Only the text after the first space is kept as the Id; with no space IndexOf gives
            // -1, so "7" stays "7" while "x 7" becomes "7".
            return new BulletinInfo((BulletinType)int.Parse(ss[1]), ss[2], ss[3], ss[4], ss[5], new DateTime(long.Parse(ss[6])), ss[7].Equals("1"), ss[8].Equals("1")) { Id = ss[0].Substring(ss[0].IndexOf(' ') + 1) };
        }
    }
}
