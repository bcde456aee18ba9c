/*
 * Gives each caller its own one-shot subscription to a hook that is shared per object type and id.
 * The constructor reuses the hook found by CtiHook.Lookup or builds a T through its
 * (CtiObjectType, int) constructor. Subscribe and Unsubscribe then add to and take from the hook's
 * subscription count, so only the first proxy triggers the create request and only the last
 * triggers the destroy request. Subclasses override Attach and Detach to wire up their forwarding
 * handlers.
 */
using System;
using System.Reflection;

namespace Wrapper
{
    /// <summary>  
    /// CTI Hook Proxy  
    /// </summary>
    public class CtiHookProxy<T> : ICtiTran
    {
        /// <summary>  
        /// Hook "behind".
        /// </summary>
        private CtiHook m_Hook;
        /// <summary>  
        /// Helper. @see CtiHelper
        /// </summary>
        private CtiHelper m_Helper;
        /// <summary>  
        /// Subscribed or not.
        /// </summary>
        private bool m_Subscribed;
        /// <summary>  
        /// Unsubscribed or not.
        /// </summary>
        private bool m_Unsubscribed;

        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiHookProxy(CtiObjectType objType, int objId, CtiHelper helper)
        {
            m_Hook = CtiHook.Lookup(objType, objId);
            m_Helper = helper;
            m_Subscribed = false;
            m_Unsubscribed = false;

            if (m_Hook != null)
                return;

            // Reflection needs a public (CtiObjectType, int) constructor on T; without one, an
            // ArgumentException is thrown.
            ConstructorInfo ci = typeof(T).GetConstructor(new Type[] { typeof(CtiObjectType), typeof(int)});
            if (ci == null)
                throw new ArgumentException("The hook class must implement the default hook constructor."); 
            m_Hook = ci.Invoke(new object[] { objType, objId }) as CtiHook;
        }

        /// <summary>  
        /// Subscribe the hook.
        /// </summary>
        public void Subscribe()
        {
            if (m_Subscribed)
                throw new InvalidOperationException("Multiple subscriptions ar not allowed.");
            if (m_Unsubscribed)
                throw new InvalidOperationException("Reusing of an unsubscribed hook is not allowed.");

            // The double cast compiles for any T, but it throws InvalidCastException when the
            // cached hook for this type and id is not a T.
            Attach((T)(object)m_Hook);

            m_Hook.Subscribe();

            if (m_Helper != null)
                m_Helper.Trans.Add(this);

            m_Subscribed = true;
        }

        /// <summary>  
        /// Unsubscribe the hook.
        /// </summary>
        public void Unsubscribe()
        {
            // Unsubscribing a proxy that never subscribed, or has already unsubscribed, does
            // nothing. The steps below undo Subscribe in reverse order.
            if (!m_Subscribed)
                return;

            if (m_Helper != null)
                m_Helper.Trans.Remove(this);

            m_Hook.Unsubscribe();

            Detach((T)(object)m_Hook);

            m_Subscribed = false;
            m_Unsubscribed = true;
        }

        protected virtual void Attach(T hook)
        {
        }

        protected virtual void Detach(T hook)
        {
        }
    }
}
