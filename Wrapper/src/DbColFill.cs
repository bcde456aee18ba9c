namespace Wrapper
{
    /// <summary>
    /// Value for one column of a row being inserted.
    /// </summary>
    public class DbColFill
    {
        public string m_Column;
        public object m_Value;

        public DbColFill(string column, object value)
        {
            m_Column = column;
            m_Value = value;
        }
    }
}
