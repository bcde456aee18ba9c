/*
 * Lets a type register itself with a passed-in TracePrintRegistrar.
 */
using TracePrintGenerated;
using CommonUtils;

namespace Wrapper.TracePrint
{
    public interface ITracePrintRegistrar
    {
        void Registrar(TracePrintRegistrar R);
    }
}
