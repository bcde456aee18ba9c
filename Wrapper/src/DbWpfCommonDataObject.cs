using System.Windows;

namespace Wrapper
{
    /// <summary>
    /// Data object (Data property) of a DbWpfCommonSource: its property changes go to the source.
    /// </summary>
    public class DbWpfCommonDataObject : DependencyObject
    {
        DbWpfCommonSource m_Source;

        public void SetSource(DbWpfCommonSource source)
        {
            m_Source = source;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Nothing is forwarded before SetSource. After it, every change goes to the source,
            // which uses m_ChangeFromDb to tell user edits from database updates.
            if (m_Source != null)
                m_Source.CommonDataChanged(this, e);
        }
    }
}
