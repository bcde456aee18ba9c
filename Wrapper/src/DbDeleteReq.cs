namespace Wrapper
{
    /// <summary>
    /// Loads the related rows a delete cascades over and then finishes the delete.
    /// </summary>
    public class DbDeleteReq : DbRequest
    {
        private DbDelete m_Owner;

        public DbDeleteReq(DbDelete owner)
        {
            m_Owner = owner;
        }

        /// <summary>
        /// Hands control back to the owning delete; time is not used.
        /// </summary>
        public override void Done(long time)
        {
            m_Owner.RequestDone();
        }
    }
}
