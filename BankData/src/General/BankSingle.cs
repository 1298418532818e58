/*
 * Pairs a bank code with its name, and ToString returns Name so the object prints as that name.
 */
namespace JALRITIA.DORVITEC.Bank.Data.General
{
    public class BankSingle
    {
        public string Code
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
