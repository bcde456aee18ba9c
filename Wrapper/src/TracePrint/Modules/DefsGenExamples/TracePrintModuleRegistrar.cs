/*
 * Registers no formatters; the registrar body is empty.
 */
using CommonUtils.DefsGen;


namespace Wrapper.TracePrint.Modules.DefsGenExamples
{
    class TracePrintModuleRegistrar : ITracePrintRegistrar
    {

        public void Registrar(TracePrintRegistrar R)
        {
        }
    }
}
