/*
 * Records a joined session value and the trace time from which it applies.
 */
namespace Wrapper
{
    class StpJoin
    {
        public int m_StpJoin;
        public uint m_FromTime;
        public uint? m_ToTime;

        public StpJoin(int join, uint time)
        {
            m_StpJoin = join;
            m_FromTime = time;
            m_ToTime = null;
        }
    }
}
