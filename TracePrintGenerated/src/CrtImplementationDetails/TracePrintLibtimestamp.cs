/*
 * Keeps one process-wide stack of EventHandler callbacks and runs them when the application domain
 * unloads or the process exits. The static constructor creates the single ModuleUninitializer,
 * whose private constructor hooks SingletonDomainUnload to both events, and AddHandler pushes
 * callbacks onto the stack. Both methods hold the same static lock, so registering and running
 * never overlap.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;


namespace CrtImplementationDetails
{
    using System.Runtime.Versioning;
    using System.Threading;

    [Serializable]
    internal class OpenMPWithMultipleAppdomainsException : Exception
    {
        /// <summary>
        /// Needed by a [Serializable] exception so the base Exception state is rebuilt from info
        /// and context.
        /// </summary>
        protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public OpenMPWithMultipleAppdomainsException()
        {
        }
    }


    internal class ModuleUninitializer : System.Collections.Stack
    {
        private static object @lock = new object();
        internal static ModuleUninitializer _ModuleUninitializer;

        [System.Security.SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            bool flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                // Monitor.Enter sets flag only once the lock is held, so the finally block
                // releases only a lock that was actually taken.
                Monitor.Enter(@lock, ref flag);
                // Prepares the handler ahead of time so it can run inside the constrained region
                // at unload.
                RuntimeHelpers.PrepareDelegate(handler);
                Push(handler);
            }
            finally
            {
                if (flag)
                    Monitor.Exit(@lock);
            }
        }

        [System.Security.SecurityCritical]
        static ModuleUninitializer()
        {
            _ModuleUninitializer = new ModuleUninitializer();
        }

        [System.Security.SecuritySafeCritical]
        private ModuleUninitializer()
        {
            var normalUninitializer = new EventHandler(SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += normalUninitializer;
            AppDomain.CurrentDomain.ProcessExit += normalUninitializer;
        }

        [System.Security.SecurityCritical]
        [System.Runtime.ConstrainedExecution.PrePrepareMethod]
        private void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool flag = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock, ref flag);
                // Stack enumeration is last-in first-out: if A and then B were added, B runs
                // before A. A handler that throws ends the loop, and the lock is still released
                // below.
                System.Collections.IEnumerator enumerator = GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                        ((EventHandler)enumerator.Current).Invoke(source, arguments);
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
            }
            finally
            {
                if (flag)
                    Monitor.Exit(@lock);
            }
        }
    }
}
