/*
 * Three kinds, STATION 0, PORT 1 and USER 2; MAX is 3, their count.
 */
namespace TracePrintGenerated
{
    public enum SP_E_STATE_OBJECT
    {
        STATION,
        PORT,
        USER,
        MAX
    }
}
