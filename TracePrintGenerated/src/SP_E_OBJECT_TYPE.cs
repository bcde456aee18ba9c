/*
 * Object kinds numbered from ALL at 0 to PORT_TYPE at 11, so MAX equals 12, the count including
 * ALL.
 */
namespace TracePrintGenerated
{
    public enum SP_E_OBJECT_TYPE
    {
        ALL,
        SP_STATION,
        MY_SP_STATION,
        PROPERTIES,
        STATION_PROFILE,
        STATION,
        STATION_TYPE,
        USER_PROFILE,
        USER,
        GROUP,
        PORT,
        PORT_TYPE,
        MAX
    }
}
