/*
 * Base class that stores the owning TraceMain and exposes it read-only as Main.
 */
namespace Wrapper.TracePrint
{
    public class TraceMainOwnedObject
    {
        TraceMain m_TraceMain;
        public TraceMainOwnedObject(TraceMain Owner)
        {
            m_TraceMain = Owner; 
        }
        public TraceMain Main
        {
            get { return m_TraceMain; }
        }
    }
}
