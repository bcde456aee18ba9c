/*
 * Items are DependencyObjects holding Text and Value, and any property change is forwarded to a
 * per-item callback wrapped in the source's UserChangesBegin and UserChangesEnd, unless the source
 * marks the change as coming from the database. Row items take Text and Value from a DataRow, and
 * hierarchical items hold a child collection with parent links.
 */
using System;
using System.Windows;

namespace Wrapper
{
    /// <summary>
    /// One item of a DbWpfCollection (Text, Value); a user change of a property is reported to the owner.
    /// </summary>
    public class DbWpfCollectionItem : DependencyObject
    {
        public delegate void ItemPropertyChangedDel(DbWpfCollectionItem item, DependencyPropertyChangedEventArgs e);

        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(String), typeof(DbWpfCollectionItem), new PropertyMetadata(null));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(Object), typeof(DbWpfCollectionItem), new PropertyMetadata(null));

        protected DbWpfCommonSource m_Source;
        ItemPropertyChangedDel m_PropertyUserChanged;

        public String Text
        {
            get { return (String)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public Object Value
        {
            get { return GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public DbWpfCollectionItem(DbWpfCommonSource source)
        {
            m_Source = source;
        }

        /// <summary>
        /// Text and Value are set before the callback is stored, so these initial assignments never
        /// reach m_PropertyUserChanged.
        /// </summary>
        public DbWpfCollectionItem(DbWpfCommonSource source, String text, Object value, ItemPropertyChangedDel propertyUserChanged)
        {
            m_Source = source;
            Text = text;
            Value = value;
            m_PropertyUserChanged = propertyUserChanged;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Changes made while the source's m_ChangeFromDb is set are skipped, so only edits
            // made outside a database update are reported back; an item with no callback or no
            // source reports nothing.
            if (m_PropertyUserChanged != null && m_Source != null && !m_Source.m_ChangeFromDb)
            {
                m_Source.UserChangesBegin();
                m_PropertyUserChanged(this, e);
                m_Source.UserChangesEnd();
            }
        }
    }

    /// <summary>
    /// Collection item showing one row: text and value from two of its columns.
    /// </summary>
    public class DbWpfCollectionRowItem : DbWpfCollectionItem
    {
        public System.Data.DataRow m_Row;

        /// <summary>
        /// Uses the base constructor without a callback, so a row item never reports its changes.
        /// With national set, the text column's string goes through CommonUtils.National.GetText;
        /// Value keeps the raw column value, which Refill compares with row keys.
        /// </summary>
        public DbWpfCollectionRowItem(DbWpfCommonSource source, String textCol, String valueCol, bool national, System.Data.DataRow row)
            : base(source)
        {
            m_Row = row;
            Text = national ? CommonUtils.National.GetText(row[textCol].ToString()) : row[textCol].ToString();
            Value = row[valueCol];
        }
    }

    /// <summary>
    /// Collection item with child items (a tree).
    /// </summary>
    public class DbWpfHiearchicalItem : DbWpfCollectionItem
    {
        public DbWpfCollection Items { get; private set; }
        public DbWpfHiearchicalItem Parent { get; set; }

        public DbWpfHiearchicalItem(DbWpfCommonSource source, String text, Object value, ItemPropertyChangedDel propertyUserChanged)
            : base(source, text, value, propertyUserChanged)
        {
            Items = new DbWpfCollection();
        }

        /// <summary>
        /// Parent is set before the add, so handlers of the child collection's change event already
        /// see the link.
        /// </summary>
        public void AddChild(DbWpfHiearchicalItem item)
        {
            item.Parent = this;
            Items.Add(item);
        }
    }
}
