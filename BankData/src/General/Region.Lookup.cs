/*
 * Gives each region a child list, empty at first, and a lookup by id that returns null when the id
 * is unknown.
 */
using System.Collections.Generic;

namespace JALRITIA.DORVITEC.Bank.Data.General
{
	public partial class Region
	{
		public List<Region> Children { get; private set; } = new List<Region>();

		public static Region Get(string regionId)
		{
			Region region = null;
			regions.TryGetValue(regionId, out region);
			return region;
		}
	}
}
