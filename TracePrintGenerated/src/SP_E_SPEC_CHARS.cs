/*
 * Special display characters from CURSOR at 0 to MENU_SEL at 7; MAX is 8, their count.
 */
namespace TracePrintGenerated
{
    public enum SP_E_SPEC_CHARS
    {
        CURSOR,
        VOL_LEFT,
        VOL_RIGHT,
        VOL_YES,
        VOL_NO,
        EDIT_LEFT,
        EDIT_RIGHT,
        MENU_SEL,
        MAX
    }
}
