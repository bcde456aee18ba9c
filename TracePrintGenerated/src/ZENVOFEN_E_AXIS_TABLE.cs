/*
 * Nine table identifiers are numbered 0 to 8 in declaration order, and MAX equals 9.
 */
namespace TracePrintGenerated
{
	public enum ZENVOFEN_E_AXIS_TABLE
	{
		SITES,
		ZONES,
		DEVS,
		DEV_SOURCES,
		DEV_DESTS,
		DEV_APPS,
		PROPS,
		PROP_SOURCES,
		MAINTENANCE,
		MAX
	}
}
