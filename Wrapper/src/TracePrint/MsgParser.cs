using Wrapper.Trace;
using CommonUtils;

namespace Wrapper.TracePrint
{
}
