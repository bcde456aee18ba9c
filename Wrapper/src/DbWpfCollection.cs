/*
 * Refill reconciles the collection with a set of rows by key: a row whose key equals an item's
 * Value reuses that item, any other row gets a new item from createItem, setItem refreshes each
 * matched or new item, and items that no row matched are removed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;

namespace Wrapper
{
    /// <summary>
    /// Items of a DbWpf source, kept in step with rows (Refill).
    /// </summary>
    public class DbWpfCollection : ObservableCollection<DbWpfCollectionItem>
    {
        public delegate void SetItemDel(DbWpfCollectionItem item, DataRow row);
        public delegate DbWpfCollectionRowItem CreateItemDel(DataRow row);

        public void Refill(DataRow[] rows, string keyCol, SetItemDel setItem, CreateItemDel createItem)
        {
            List<DbWpfCollectionItem> keep = new List<DbWpfCollectionItem>();
            foreach (DataRow row in rows)
            {
                object key = row[keyCol];
                DbWpfCollectionItem item = null;
                foreach (DbWpfCollectionItem it in this)
                    if (key.Equals(it.Value))
                    {
                        item = it;
                        break;
                    }
                if (item == null)
                {
                    item = createItem(row);
                    Add(item);
                }
                if (setItem != null)
                    setItem(item, row);
                keep.Add(item);
            }
            // Walking backward keeps the indices valid while removing; for example, values [1,2,3]
            // with row keys [2,4] end as [2,4].
            for (int i = Count - 1; i >= 0; i--)
                if (!keep.Contains(this[i]))
                    RemoveAt(i);
        }
    }
}
