namespace Wrapper
{
    /// <summary>
    /// Assign item of a DbWpfCommonSource: hands the view's data changes to the source.
    /// </summary>
    public class DbWpfAssignCommon : DbAssignCommon
    {
        DbWpfCommonSource m_Source;

        public DbWpfAssignCommon(DbWpfView view, DbWpfCommonSource source)
            : base(view)
        {
            m_Source = source;
        }

        public override void SetData(SetDataEvent e)
        {
            // The Db bracket sets m_ChangeFromDb, so the property changes made by DbDataChanged
            // are not reported back as user edits.
            m_Source.DbChangesBegin();
            m_Source.DbDataChanged(e);
            m_Source.DbChangesEnd();
        }
    }
}
