/*
 * Sends one-off requests as CTI transactions and can wait for a single answer. Send subscribes the
 * transaction, then sends the text from ToString under its Id. When an answer arrives, OnAnswer
 * unsubscribes, which removes the request from CtiWrapper.Trans and from the helper's list.
 * CtiRequestGeneric supplies ToString by serializing a ready-made CtiMessage.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Wrapper
{
    /// <summary>  
    /// CTI REQUEST
    /// </summary>
    public class CtiRequest : CtiTran
    {
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiRequest(bool handleAnswer)
            : base(handleAnswer)
        {
            Helper = null;
            // These handlers fire only if Subscribe registers the request, which needs both a
            // non-zero Id and an existing OnMessage handler. With handleAnswer false the Id is 0,
            // so the request is sent without being registered.
            OnSubscribe += new SubscriptionHandler(OnSubscribeReq);
            OnUnsubscribe += new SubscriptionHandler(OnUnsubscribeReq);
        }

        /// <summary>  
        /// Helper. @see CtiHelper
        /// </summary>
        public CtiHelper Helper { get; set; }

        /// <summary>  
        /// Send.
        /// </summary>
        public void Send()
        {
            Subscribe();
            CtiWrapper.Send(ToString(), Id);
        }

        /// <summary>  
        /// Method.
        /// </summary>
        private void OnSubscribeReq()
        {
            // OnAnswer is added after any handler given to the constructor, so the caller's
            // handler sees the answer before the transaction is unsubscribed.
            OnMessage += OnAnswer;
            if (Helper != null)
                Helper.Trans.Add(this);
        }
        /// <summary>  
        /// Method.
        /// </summary>
        private void OnUnsubscribeReq()
        {
            if (Helper != null)
                Helper.Trans.Remove(this);
            OnMessage -= OnAnswer;
        }

        /// <summary>  
        /// Filter Message.
        /// </summary>
        private void OnAnswer(CtiMessage msg)
        {
            Unsubscribe();
        }

        /// <summary>  
        /// Method.
        /// </summary>
        public override string ToString()
        {
            // Subclasses must override this to produce the message text; Send calls it right after
            // Subscribe.
            throw new NotImplementedException("This is an abstract class, you must override the ToString method.");
        }
    }

    /// <summary>  
    /// CTI REQUEST GENERIC
    /// </summary>
    public class CtiRequestGeneric : CtiRequest
    {
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiRequestGeneric(CtiMessage msg)
            : base(false)
        {
            m_Msg = msg;
        }
        /// <summary>  
        /// Constructor.
        /// </summary>
        public CtiRequestGeneric(CtiMessage msg, CtiMsgHandler onAnswer)
            : base(true)
        {
            m_Msg = msg;
            // Adding the caller's handler before Send is what lets Subscribe register the request.
            // The first answer then runs this handler and ends the transaction.
            OnMessage += onAnswer;
        }

        /// <summary>  
        /// Method.
        /// </summary>
        public override string ToString()
        {
            // Writes the whole message document, including any declaration node it holds, into a
            // string.
            TextWriter writer = new StringWriter();
            XmlTextWriter xmlWriter = new XmlTextWriter(writer);
            m_Msg.Doc.WriteTo(xmlWriter);
            return writer.ToString();
        }

        /// <summary>  
        /// Field.
        /// </summary>
        private CtiMessage m_Msg;
    }
}
