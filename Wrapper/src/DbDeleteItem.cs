namespace Wrapper
{
    /// <summary>
    /// Table and columns that must be loaded before a row of a table with relations is deleted.
    /// </summary>
    public class DbDeleteItem
    {
        public string m_Table;
        /// <summary>
        /// Columns of m_Table that must be loaded.
        /// </summary>
        public string m_Columns;
    }
}
