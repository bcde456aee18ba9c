using System;
using CommonUtils;

namespace Wrapper
{
    /// <summary>  
    /// CTI Transaction
    /// </summary>
    public class CtiTran : ICtiTran
    {
        /// <summary>  
        /// Delegate(Event).
        /// </summary>
        public event CtiMsgHandler OnMessage;

        /// <summary>  
        /// Subscription Handler.
        /// </summary>
        public delegate void SubscriptionHandler();
        /// <summary>  
        /// Delegate(Event).
        /// </summary>
        public event SubscriptionHandler OnSubscribe;
        /// <summary>  
        /// Delegate(Event).
        /// </summary>
        public event SubscriptionHandler OnUnsubscribe;

        /// <summary>  
        /// Message id counter.
        /// </summary>
        static uint LastId;      // Message id counter
        /// <summary>  
        /// Alloc.
        /// </summary>
        public static uint AllocTid()
        {
            // The pre-increment makes the first Id 1, which leaves 0 to mean no transaction. With
            // unchecked arithmetic the counter wraps to 0 after uint.MaxValue allocations.
            return ++LastId;
        }

        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiTran()
        {
            Id = CtiTran.AllocTid();
            m_SubscrCnt = 0;
        }
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiTran(bool allowSubscribe)
        {
            // False gives Id 0, and Subscribe never registers a transaction with that Id.
            Id = allowSubscribe ? CtiTran.AllocTid() : 0;
            m_SubscrCnt = 0;
        }

        /// <summary>  
        /// Message received.
        /// </summary>
        public virtual void MessageRcvd(CtiMessage msg)
        {
            // A transaction is registered only if OnMessage had a handler when it subscribed.
            OnMessage(msg);
        }

        /// <summary>  
        /// Subscribe.
        /// </summary>
        public void Subscribe()
        {
            // m_SubscrCnt is 0 before use, the number of active subscriptions while in use, and -1
            // once finished.
            if (m_SubscrCnt < 0)
            {
                throw new InvalidOperationException("Reusing of the CTI transation is not supported.");
            }

            // The count rises even when nothing is registered, so Unsubscribe stays balanced.
            // Example: two Subscribe calls give 2, the first Unsubscribe leaves 1, and the second
            // finishes the transaction.
            if (m_SubscrCnt++ > 0)
                return;

            if (Id == 0 || OnMessage == null)
                return;

            CtiWrapper.Trans.Add(Id, this);

            if (OnSubscribe != null)
                OnSubscribe();
        }
        /// <summary>  
        /// Unsubscribe.
        /// </summary> 
        public void Unsubscribe()
        {
            if (m_SubscrCnt < 0)
            {
                throw new InvalidOperationException();
            }

            // Starting from 0, an Unsubscribe without a prior Subscribe also finishes the
            // transaction.
            if (--m_SubscrCnt > 0)
                return;

            // The transaction is marked finished before OnUnsubscribe runs, so handlers already
            // see one that refuses Subscribe.
            m_SubscrCnt = -1;

            CtiWrapper.Trans.Remove(Id);

            if (OnUnsubscribe != null)
                OnUnsubscribe();
        }

        /// <summary>  
        /// Id.
        /// </summary>
        public uint Id { get; private set; }

        /// <summary>  
        /// Count for Subscription.
        /// </summary>
        private int m_SubscrCnt;
    }
}
