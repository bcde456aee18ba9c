namespace Wrapper
{
    /// <summary>
    /// Loads what an insert needs (table columns, auto primary key) and then finishes the insert.
    /// </summary>
    public class DbInsertReq : DbRequest
    {
        private DbInsert m_Owner;

        public DbInsertReq(DbInsert owner)
        {
            m_Owner = owner;
        }

        /// <summary>
        /// Called once the device has answered; the owner then builds the row or records the error.
        /// </summary>
        public override void Done(long time)
        {
            m_Owner.RequestDone();
        }
    }
}
