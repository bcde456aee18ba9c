/*
 * Plain record of a forwarding from one typed id to another, with four-field equality.
 */
namespace Wrapper
{
    class CCRForw
    {
        public string m_FromType;
        public int m_FromId;
        public string m_ToType;
        public int m_ToId;

        public CCRForw(string fromType, int fromId, string toType, int toId)
        {
            m_FromType = fromType;
            m_FromId = fromId;
            m_ToType = toType;
            m_ToId = toId;
        }

        /// <summary>
        /// This is an overload, not an override of object.Equals. It matches only when both types
        /// and both ids are equal.
        /// </summary>
        public bool Equals(string fromType, int fromId, string toType, int toId)
        {
            return fromId == m_FromId && fromType == m_FromType && toId == m_ToId && m_ToType == toType;
        }
    }
}
