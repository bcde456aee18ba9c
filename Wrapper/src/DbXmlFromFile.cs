namespace Wrapper
{
    /// <summary>
    /// Help class needed for DbXmlExec.FromFile.
    /// </summary>
    public class DbXmlFromFile
    {
        private DbXmlTaskDone m_Done;

        private int m_LoadId;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="done">Where to go when finished.</param>
        /// <param name="load_id">loadid of the date to be deleted.</param>
        public DbXmlFromFile(DbXmlTaskDone done, int load_id)
        {
            m_Done = done;
            m_LoadId = load_id;
        }

        /// <summary>
        /// Throw away what is not needed.
        /// </summary>
        /// <param name="task">current task.</param>
        public void Done(DbXmlTask task)
        {
            // Items of this load are removed before the continuation runs; with a null m_Done only
            // this cleanup happens.
            DbXmlExecutor.DeleteItems(m_LoadId);
            if (m_Done!=null)
                m_Done(task);
        }
    }
}
