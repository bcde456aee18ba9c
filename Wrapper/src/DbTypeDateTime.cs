namespace Wrapper
{
    /// <summary>
    /// Date and time column: an 8-byte Windows FILETIME (UTC), read and written as the time-stamp column.
    /// </summary>
    public class DbTypeDateTime : DbTypeTimeStamp
    {
        /// <summary>
        /// Adds nothing, so layout, parsing and text form all come from DbTypeTimeStamp.
        /// </summary>
        public DbTypeDateTime(DbDataTable table, DbColumn column)
            : base(table, column)
        {
        }
    }
}
