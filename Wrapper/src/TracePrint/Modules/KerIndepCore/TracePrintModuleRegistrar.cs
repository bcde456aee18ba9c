using CommonUtils.DefsGen;


namespace Wrapper.TracePrint.Modules.KerIndepCore
{
    public class TracePrintModuleRegistrar : ITracePrintRegistrar
    {
        /// <summary>
        /// Registers nothing; this module adds no custom formatters.
        /// </summary>
        public void Registrar(TracePrintRegistrar R)
        {
        }

    }
}
