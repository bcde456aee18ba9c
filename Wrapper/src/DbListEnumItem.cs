using CommonUtils;

namespace Wrapper
{
    /// <summary>
    /// List item for one enum value (FillControlByEnum); shows the localized text when asked to.
    /// </summary>
    public class DbListEnumItem
    {
        public DbEnumItem m_Item;
        private string m_Text;

        public DbListEnumItem(DbEnumItem item, bool localizable, string prefix)
        {
            m_Item = item;
            // The text is looked up once, from the prefix plus the item name, and is not looked up
            // again later.
            m_Text = localizable ? National.GetText(prefix + item.Name) : item.Name;
        }

        public override string ToString()
        {
            return m_Text;
        }
    }
}
