/*
 * Lists DNS configuration, resolve and query message kinds, numbered from zero.
 */
namespace TracePrintGenerated
{
    public enum KER_MESS_ENUM_DNS
    {
        CFG_REQ,
        CFG_IND,
        CFG_NS_CHANGED_IND,
        CFG_SEARCH_CHANGED_IND,
        CFG_HOSTS_CHANGED_IND,
        RESOLVE_REQ,
        RESOLVE_CONF,
        QUERY_REQ,
        QUERY_CONF,
        /// <summary>
        /// Equals 9, the number of kinds above it.
        /// </summary>
        MAX
    }
}
