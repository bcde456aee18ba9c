/*
 * Two enums with identical choices: never, whole, or new.
 */
using System.Windows.Forms;
using CommonUtils;

namespace Wrapper
{
    public enum DeviceTrace
    {
        Never,
        Whole,
        New
    }

    public enum PbxTrace
    {
        Never,
        Whole,
        New
    }
}
