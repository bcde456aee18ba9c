/*
 * Numbers nineteen states by position, from IDLE = 0 to STORE_CLEAR_WEL = 18, and MAX = 19.
 */
namespace TracePrintGenerated
{
    public enum MACRONIX_NV_MEMORY_E_MX25_OP_STATE : int
    {
        IDLE,
        RDSR_START,
        RDSR,
        WRSR_START,
        RP_START,
        RP_READ,
        WP_START,
        WP_BLANK_CHECK,
        WP_VERIFY,
        EB_START,
        EA_START,
        ERASE_BLANK_CHECK,
        /// <summary>
        /// The STORE_ states take the contiguous values 12 to 18, from STORE_START to
        /// STORE_CLEAR_WEL. Inserting a member above shifts all of them.
        /// </summary>
        STORE_START,
        STORE_WREN,
        STORE_CHECK_WEL_ON,
        STORE_OPER,
        STORE_WAIT_WIP,
        STORE_CHECK_WEL_OFF,
        STORE_CLEAR_WEL,
        MAX
    }
}
