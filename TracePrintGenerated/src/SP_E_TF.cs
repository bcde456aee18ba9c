/*
 * Time formats: T24H is 0 and T12H is 1, with DEFAULT at -1 and MAX at 2.
 */
namespace TracePrintGenerated
{
    public enum SP_E_TF
    {
        DEFAULT = -1,
        T24H,
        T12H,
        MAX
    }
}
