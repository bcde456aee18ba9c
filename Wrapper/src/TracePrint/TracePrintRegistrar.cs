/*
 * Attaches module-specific formatters to the trace descriptors. For each module listed in
 * Descs.Modules, it looks in this assembly for
 * Wrapper.TracePrint.Modules.<Name>.TracePrintModuleRegistrar, builds it with its parameterless
 * constructor, and passes itself to Registrar. The module registrar then calls the Register
 * methods by name.
 */
using System;
using Wrapper.TracePrint;
using TracePrintGenerated;
using System.Reflection;

namespace Wrapper.TracePrint {
    public class TracePrintRegistrarException : Exception {
        public TracePrintRegistrarException(String Mess)
            : base(Mess) {
        }
    }

    public class TracePrintRegistrar {
        TraceDescriptors Descs;

        public TracePrintRegistrar(TraceDescriptors a_Descs) {
            Descs = a_Descs;
            foreach (UsedModuleDescriptor D in Descs.Modules) {
                Assembly Asm = Assembly.GetAssembly(typeof(TracePrintRegistrar));
                Type RegistrarType = Asm.GetType("Wrapper.TracePrint.Modules." + D.Name + ".TracePrintModuleRegistrar");
                // A module with no such type is skipped. A type without a parameterless
                // constructor ends the loop, so later modules are not registered.
                if (RegistrarType != null) {
                    System.Reflection.ConstructorInfo ci = RegistrarType.GetConstructor(Type.EmptyTypes);
                    if (ci == null) {
                        break;
                    }
                    try {
                        ITracePrintRegistrar TPR = ci.Invoke(null) as ITracePrintRegistrar;
                        if (TPR != null) {
                            TPR.Registrar(this);
                        }
                    } catch (Exception E) {
                        // Exceptions from a module registrar propagate out of the constructor,
                        // which means out of TraceMain's constructor.
                        throw (E);
                    }
                }
            }
        }

        public void RegisterTraceIdFormater(String Name, FormatRecordDelegate FR) {
            // The name must exactly match, case included, a member of the enum, or a
            // TracePrintRegistrarException is thrown. Registering the same id again replaces the
            // earlier formatter.
            if (!Enum.IsDefined(typeof (KerDefinesTraceIds), Name)) {
                throw (new TracePrintRegistrarException("Unknown Trace Id " + Name));
            }
            KerDefinesTraceIds Id = (KerDefinesTraceIds) Enum.Parse(typeof (KerDefinesTraceIds), Name, false);
            TraceIdDescriptor DI = Descs[Id];
            DI.Formater = FR;
        }

        public void RegisterIEFormater(String Name, FormatIEDelegate FIE) {
            // Same rule as for trace ids, applied to information element names.
            if (!Enum.IsDefined(typeof (KerDefinesIEs), Name)) {
                throw (new TracePrintRegistrarException("Unknown IE " + Name));
            }
            KerDefinesIEs Id = (KerDefinesIEs) Enum.Parse(typeof (KerDefinesIEs), Name, false);
            IEDescriptor DI = Descs[Id];
            DI.Format = FIE;
        }

        public void RegisterTypeFormater(String Name, FormaterTypeDelegate FT) {
            // Same rule, applied to generated type names, and the formatter is set on the type's
            // descriptor.
            if (!Enum.IsDefined(typeof (KerDefinesGeneratedTypes), Name)) {
                throw (new TracePrintRegistrarException("Unknown Type " + Name));
            }
            KerDefinesGeneratedTypes Id = (KerDefinesGeneratedTypes) Enum.Parse(typeof (KerDefinesGeneratedTypes), Name, false);
            BaseTypeDescriptor DI = Descs[Id];
            DI.Formater = FT;
        }
    }
}
