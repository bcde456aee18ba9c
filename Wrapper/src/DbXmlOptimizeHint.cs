/*
 * Plain holder for two public integers, a position and a count.
 */
namespace Wrapper
{
  public class DbXmlOptimizeHint
  {
    public int m_Pos;
    public int m_Count;
  }
}
