/*
 * Read-only description of a currency: its identifiers, names, unit and nation.
 */
namespace JALRITIA.DORVITEC.Bank.Data.General
{
	public interface ICurrency
	{
		string CurId { get; }

		string CurName { get; }

		string CurUnit { get; }

		string CurAb { get; }

		string Nation { get; }

		string NationAb { get; }
	}
}
