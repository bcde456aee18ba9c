/*
 * Binds a list of selectable items to a view. The fillers registered through the Add...Filler
 * methods rebuild m_Collection in SetData. The selection is then matched in one of three ways:
 * against a column of parameter 0, against a pending value from SetSelectedNewValue, or against
 * the previous item's filler data. A selection change can write the value back to the bound column
 * (UpdateSelected), push the declared provided parameters to the view (UpdateProvided) and raise
 * ValueChanged. The m_Change flag stops SetData and the SelectedItem setter from re-entering while
 * those writes run. Insert, Rename, Delete and DeleteAll edit rows of the first filler's table
 * through the view's accessor inside Begin/End pairs. m_Collection must be set, for example with
 * SetCollection, before SetData or any lookup, since it is used without a null check.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using CommonUtils;


namespace Wrapper
{
    public class DbAssignEnum : DbAssignCommon
    {
        /// <summary>
        /// Raised by the SelectedItem setter, by SelectItemInt, and by SetSelectedValue when no
        /// column is bound or no item matched; UserValueChanged is raised only by the SelectedItem
        /// setter.
        /// </summary>
        public event WrapperObjectDel ValueChanged;
        public event WrapperObjectDel UserValueChanged;

        /// <summary>
        /// Pending value applied by the next SetData when no column is bound; SelectValueInt clears
        /// it after one lookup, whether or not an item matched.
        /// </summary>
        protected object m_SelectedValue;

        DbAssignEnumItem m_SelectedItem;
        protected DbAssignEnumItem SelectedItem
        {
            get { return m_SelectedItem; }
            // Ignored while m_Change is set. Both events fire before the write-back; m_Change is
            // then held true so a SetData triggered by UpdateSelected or UpdateProvided returns
            // early. The virtual SelectItem hook is not called on this path.
            set
            {
                if (m_Change)
                    return;
                m_SelectedItem = value;
                object val = m_SelectedItem == null ? null : m_SelectedItem.m_Value;
                if (UserValueChanged != null)
                    UserValueChanged(val);
                if (ValueChanged != null)
                    ValueChanged(val);
                m_Change = true;
                UpdateSelected();
                UpdateProvided();
                m_Change = false;
            }
        }

        bool m_Disabled;
        public bool Disabled
        {
            get { return m_Disabled; }
            set { m_Disabled = value; }
        }

        /// <summary>
        /// Fillers run in insertion order in SetData, each appending its items to the cleared
        /// m_Collection.
        /// </summary>
        protected List<DbAssignEnumFiller> m_Fillers;
        /// <summary>
        /// Stays null when no provided parameters were declared; UpdateProvided then does nothing.
        /// </summary>
        protected List<string> m_ProvidedPars;

        protected bool m_Change;
        protected IList m_Collection;

        /// <summary>
        /// Set only by the column constructor and otherwise 0; Rename reads the view through
        /// GetPar(m_Par).
        /// </summary>
        int m_Par;
        protected string m_Column;

        /// <summary>
        /// m_InsertColumn and m_InsertName carry data from _Insert to the InsertDone callback,
        /// which runs when the accessor finishes.
        /// </summary>
        string m_InsertColumn;    // used private for delegate
        string m_InsertName;
        protected WrapperDataRowDel m_InsertDone;

        public DbAssignEnum(DbBasicView view, System.Windows.Forms.Control caption)
            : base(view)
        {
            AddControl(caption);
            m_Fillers = new List<DbAssignEnumFiller>();
        }

        public DbAssignEnum(DbBasicView view, System.Windows.Forms.Control caption, object selected_value)
            : base(view)
        {
            m_SelectedValue = selected_value;
            AddControl(caption);
            m_Fillers = new List<DbAssignEnumFiller>();
        }

        /// <summary>
        /// A non-null m_Column switches SetData and selection into column-bound mode, where the
        /// chosen value is written into this column of the first row of parameter 0.
        /// </summary>
        public DbAssignEnum(DbBasicView view, System.Windows.Forms.Control caption, int par, string column) // for changing common parameter
            : base(view)
        {
            m_Column = column;
            m_Par = par;
            AddPar(par, false, column, typeof(object));
            AddControl(caption);
            m_Fillers = new List<DbAssignEnumFiller>();
        }

        //! Set collection
        protected void SetCollection(IList collection)
        {
            m_Collection = collection;
        }

        public string GetColumn()
        {
            return m_Column;
        }

        public void SetAccessible(bool val)
        {
            Accessible = val;
        }

        //! Add provided parameters
        public void AddProvidedPars(params string[] pars)
        {
            // Allowed once, with at least one name, and only while no filler has been added; each
            // violation throws SystemException.
            if (m_ProvidedPars != null)
                throw new SystemException("Already added provided parameters");

            if (pars.Length == 0)
                throw new SystemException("At least one provided parameter must be provided");

            if (m_Fillers.Count != 0)
                throw new SystemException("Provided parameters must be added before adding any filler");
            m_ProvidedPars = new List<string>();
            foreach (string r in pars)
                m_ProvidedPars.Add(r);
        }

        //! Check number of provided parameters
        public void CheckProvidedParsCount(int count)
        {
            // With nothing declared, count must be 0; otherwise count must equal the declared
            // number. After AddProvidedPars("a", "b"), a count of 2 passes and a count of 1
            // throws.
            if (m_ProvidedPars == null)
            {
                if (count != 0)
                    throw new SystemException("Provided pars values must match provided pars declaration");
            }
            else
            {
                if (m_ProvidedPars.Count != count)
                    throw new SystemException("Provided pars values must match provided pars declaration");
            }
        }

        public void AddFiller(DbAssignEnumFiller filler)
        {
            m_Fillers.Add(filler);
        }

        //! Add const item
        public DbAssignEnumFillerConst AddConstFiller(object value, string text, bool localized, params object[] provided)
        {
            DbAssignEnumFillerConst enum_const = new DbAssignEnumFillerConst(this, value, text, localized, provided);
            AddFiller(enum_const);
            return enum_const;
        }

        //! Add items from table
        public DbAssignEnumFillerPar AddParFiller(int par, string column_value, string column_text,
            bool check_type, params string[] provided)
        {
            DbAssignEnumFillerPar fill = new DbAssignEnumFillerPar(this, par, column_value, column_text, check_type,
                provided);
            AddFiller(fill);
            return fill;
        }

        public DbAssignEnumFillerPar AddParFiller(int par, string column_value, string column_text,
            params string[] provided)
        {
            DbAssignEnumFillerPar fill = new DbAssignEnumFillerPar(this, par, column_value, column_text, provided);
            AddFiller(fill);
            return fill;
        }

        //! Add items from table - combination of more column sure for the text
        public DbAssignEnumCombinedFillerPar AddParCombinedFiller(int par, string column_value, string columns_text,
            string text_format, bool check_type, params string[] provided)
        {
            DbAssignEnumCombinedFillerPar fill = new DbAssignEnumCombinedFillerPar(this, par, column_value, columns_text,
                text_format, check_type, provided);
            AddFiller(fill);
            return fill;
        }

        //! Add items from enumeration
        public DbAssignEnumFillerEnum AddEnumFiller(string enum_name, string localized_prefix,
            params DbAssignEnumFillerEnum.ProvType[] provided)
        {
            DbAssignEnumFillerEnum fill = new DbAssignEnumFillerEnum(this, enum_name, localized_prefix, provided);
            AddFiller(fill);
            return fill;
        }

        //! Add enumration defined values
        public void AddConstFillersFromEnumValue(string EnumName, bool localize, string prefix)
        {
            // An unknown enum name adds nothing. Each enum item becomes a const filler whose value
            // is cast to decimal and whose text is prefix plus the item name.
            DbEnum entry = DbMain.GetEnumByName(EnumName);
            if (entry == null)
                return;
            // EnumData
            foreach (DbEnumItem row in entry.Items)
                AddConstFiller((decimal)(row.Value),
                    prefix + row.Name, localize);
        }

        /// <summary>
        /// Hook for derived classes, called by SelectItemInt after m_SelectedItem and the provided
        /// parameters are updated and before ValueChanged fires.
        /// </summary>
        protected virtual void SelectItem()
        {
        }

        //! Set selected value
        //! Casue the changed event
        public void SetSelectedValue(object value)
        {
            // Linear search using Equals; a value with no match leaves the selection null.
            // Provided parameters and the SelectItem hook are not updated here.
            if (value == null)
                m_SelectedItem = null;
            else
            {
                m_SelectedItem = null;
                foreach (DbAssignEnumItem item in m_Collection)
                {
                    if (value.Equals(item.m_Value))
                    {
                        m_SelectedItem = item;
                        break;
                    }
                }
            }

            // In column-bound mode with a match, the value is written to the column instead of
            // raising ValueChanged; otherwise ValueChanged fires with the value, or with null.
            if (m_Column == null || m_SelectedItem == null)
            {
                if (ValueChanged != null)
                    ValueChanged(m_SelectedItem != null ? m_SelectedItem.m_Value : null);
            }
            else
                UpdateSelected();
        }

        //! Return selected value
        public object GetSelectedValue()
        {
            if (m_SelectedItem != null)
                return m_SelectedItem.m_Value;

            return null;
        }

        //! Return selected text
        public string GetSelectedText(bool localized)
        {
            // Localized items return either the National translation or the raw key, depending on
            // the argument; non-localized items always return m_Text.
            if (m_SelectedItem != null)
            {
                if (m_SelectedItem.m_Localized)
                {
                    if (localized)
                        return National.GetText(m_SelectedItem.m_Text);
                    else
                        return m_SelectedItem.m_Text;
                }
                else
                    return m_SelectedItem.m_Text;
            }
            return null;
        }

        //! Set selected value to associated filler
        //! Don't cause the changed event
        public void SetSelectedNewValue(object value)
        {
            // Only stores the value; it takes effect in the next SetData, and only when no column
            // is bound.
            m_SelectedValue = value;
        }

        //! Return selected data row
        public DataRow GetSelectedRow()
        {
            if (m_SelectedItem != null)
                return m_SelectedItem.GetRow();

            return null;
        }

        //! Return data row for specified index
        public DataRow GetRow(int index)
        {
            // Returns null for an out-of-range index, a non-item element, an item without a row,
            // or a row that is Deleted or Detached.
            if (index >= 0 && index < m_Collection.Count)
            {
                DbAssignEnumItem item = m_Collection[index] as DbAssignEnumItem;
                if (item != null && item.GetRow() != null && item.GetRow().RowState !=
                    DataRowState.Deleted && item.GetRow().RowState != DataRowState.Detached)
                    return item.GetRow();
            }
            return null;
        }

        //! Get items count
        public int GetItemsCount()
        {
            return m_Collection.Count;
        }

        //! Select row
        public void SelectRow(DataRow row)
        {
            // Rows are compared by reference. With no match, SelectItemInt(null) still raises
            // ValueChanged(null), and the column is not written.
            foreach (DbAssignEnumItem item in m_Collection)
            {
                if (item.GetRow() == row)
                {
                    SelectItemInt(item);
                    UpdateSelected();
                    return;
                }
            }
            SelectItemInt(null);
        }

        // Select value
        public void SelectValue(object value)
        {
            // Items with a null value are skipped, so passing null, or any value with no match,
            // clears the selection.
            foreach (DbAssignEnumItem item in m_Collection)
            {
                if (item.m_Value != null && item.m_Value.Equals(value))
                {
                    SelectItemInt(item);
                    UpdateSelected();
                    return;
                }
            }
            SelectItemInt(null);
        }

        //! Return par of the first filler, which is expected to be a DbAssignEnumFillerPar
        public DataView GetFirstParItemPar()
        {
            // Returns during the first iteration, so only the first filler is consulted; with no
            // fillers the result is null.
            foreach (DbAssignEnumFillerPar fillerpar in m_Fillers)
                return fillerpar.GetPar();
            return null;
        }

        /// <summary>
        /// Accessor callback after an insert. The new row gets the entered name if it has that
        /// column, then the optional delegate may change it, both before EndEdit. The collection
        /// item whose filler data equals the new row is then selected; if none matches, the
        /// selection is left as it is.
        /// </summary>
        void InsertDone()
        {
            if (m_View.Accessor.m_LastInserted == null)
                return;

            if (m_View.Accessor.m_LastInserted.Table.Columns.IndexOf(m_InsertColumn) != -1)
                m_View.Accessor.m_LastInserted[m_InsertColumn] = m_InsertName;
            if (m_InsertDone != null)
                m_InsertDone(m_View.Accessor.m_LastInserted);
            m_View.Accessor.m_LastInserted.EndEdit();

            DataRow last_row = m_View.Accessor.m_LastInserted;
            foreach (DbAssignEnumItem item in m_Collection)
            {
                if (item.m_FillerData != null && item.m_FillerData.Equals((object)last_row))
                {
                    SelectItemInt(item);
                    UpdateSelected();
                    break;
                }
            }
        }

        /// <summary>
        /// Shows the name dialog until the entered text matches no row of the first filler's table
        /// in column; each retry reopens it empty with change false. Returns null on cancel or when
        /// there is no such table.
        /// </summary>
        public string GetUnicateName(string column, string text)
        {
            DataView orig_dview = GetFirstParItemPar();
            if (orig_dview == null)
                return null;

            DbStdName stdform = new DbStdName();
            stdform.Text = National.GetText(text);

            bool change = false;
            string name = "";
            while (true)
            {
                if (stdform.ShowDialog(change, name) != DialogResult.OK)
                    // cancelled
                    return null;

                string name_str = DbAccessor.FormatSelectString(stdform.textBox1.Text);
                // The filter has the form column=value, with the value passed through
                // FormatSelectString.
                DataRow[] rows = orig_dview.Table.Select(column + "=" + name_str);
                if (rows.Length == 0)
                    break;
            }
            return stdform.textBox1.Text;
        }

        /// <summary>
        /// Same uniqueness loop as GetUnicateName, but after a collision the dialog reopens with
        /// change true and the rejected name filled in.
        /// </summary>
        public string GetName(string column, string text)
        {
            DataView orig_dview = GetFirstParItemPar();
            if (orig_dview == null)
                return null;

            DbStdName stdform = new DbStdName();
            stdform.Text = National.GetText(text);

            bool change = false;
            string name = "";
            while (true)
            {
                if (stdform.ShowDialog(change, name) != DialogResult.OK)
                    // cancelled
                    return null;

                string name_str = DbAccessor.FormatSelectString(stdform.textBox1.Text);
                DataRow[] rows = orig_dview.Table.Select(column + "=" + name_str);
                if (rows.Length == 0)
                    break;
                change = true;
                name = stdform.textBox1.Text;
            }
            return stdform.textBox1.Text;
        }

        /// <summary>
        /// The name, column and done delegate are stored before Begin, because InsertDone reads
        /// them after End. A cancelled name dialog or a missing table aborts before anything is
        /// queued.
        /// </summary>
        void _Insert(string column, string key, string text, WrapperDataRowDel insertDone,
            params DbColFill[] def)
        {
            DataView orig_dview = GetFirstParItemPar();
            if (orig_dview == null)
                return;

            if ((m_InsertName = GetName(column, text)) == null)
                return;
            m_InsertColumn = column;

            m_InsertDone = insertDone;
            m_View.Accessor.Begin(new WrapperVoidDel(InsertDone));

            m_View.Accessor.Insert(orig_dview.Table.TableName, key, def);
            m_View.Accessor.End();
        }

        //! Creater a new item
        public void Insert(string column, string key, string text, params DbColFill[] def)
        {
            _Insert(column, key, text, null, def);
        }

        //! Create a new item - specify done method
        public void Insert(string column, string key, string text, WrapperDataRowDel insertDone,
            params DbColFill[] def)
        {
            _Insert(column, key, text, insertDone, def);
        }

        //! Rename item
        public void Rename(string column, string text)
        {
            // Only string or DBNull columns can be renamed; any other column type, or a missing
            // column, returns silently.
            DataRow selrow = GetSelectedRow();
            if (selrow == null)
                return;

            int ind = selrow.Table.Columns.IndexOf(column);
            if (ind < 0 || (!(selrow[ind] is string) && selrow[ind].GetType() != typeof(DBNull)))
                return;

            DbStdName stdform = new DbStdName();
            stdform.Text = National.GetText(text);

            bool change = false;
            string selname = (selrow[ind].GetType() != typeof(DBNull)) ? (string)(selrow[ind]) : "";

            do
            {
                if (stdform.ShowDialog(change, selname) != DialogResult.OK)
                    // cancelled
                    return;

                change = false;

                // Each pass rechecks every row of the view for the same text, compared through
                // ToString. The selected row itself is excluded, so keeping the current name is
                // accepted.
                DataView dview = GetPar(m_Par);
                if (dview == null)
                    return;

                foreach (DataRowView item in dview)
                {
                    if (item[column].ToString() == stdform.textBox1.Text
                        && selrow != item.Row)
                    {
                        change = true; // make dialog appear again
                        break;
                    }
                }
            } while (change);

            selrow[ind] = stdform.textBox1.Text;
            selrow.EndEdit();
        }

        /// <summary>
        /// The done action is wrapped in a delegate so a null argument is harmless; nothing happens
        /// when no row is selected.
        /// </summary>
        public void Delete(Action done = null)
        {
            DataRow selrow = GetSelectedRow();
            if (selrow == null)
                return;

            m_View.Accessor.Begin(delegate() { if (done != null) done(); });
            m_View.Accessor.Delete(selrow);
            m_View.Accessor.End();
        }

        /// <summary>
        /// Deletes every item whose filler data is a DataRow in one Begin/End batch with no
        /// callback; items holding other filler data are skipped.
        /// </summary>
        public void DeleteAll()
        {
            m_View.Accessor.Begin(null);
            foreach (DbAssignEnumItem item in m_Collection)
            {
                DataRow row = item.m_FillerData as DataRow;
                if (row != null)
                    m_View.Accessor.Delete(row);
            }
            m_View.Accessor.End();
        }

        /// <summary>
        /// Steps run in this order: store the item, update provided parameters, call the SelectItem
        /// hook, raise ValueChanged. The column is not written here; callers that need that call
        /// UpdateSelected.
        /// </summary>
        protected void SelectItemInt(DbAssignEnumItem item)
        {
            m_SelectedItem = item;
            UpdateProvided();
            SelectItem();
            if (ValueChanged != null)
            {
                if (item != null)
                    ValueChanged(item.m_Value);
                else
                    ValueChanged(null);
            }
        }

        /// <summary>
        /// Writes only when a column is bound, an item is selected, parameter 0 has rows and the
        /// item value is non-null. Only the first row is changed, followed by EndEdit.
        /// </summary>
        void UpdateSelected()
        {
            if (m_Column != null && m_SelectedItem != null)
            {
                DataView dview = GetPar(0);
                if (dview != null && dview.Count > 0 && m_SelectedItem.m_Value != null)
                {
                    dview[0][m_Column] = m_SelectedItem.m_Value;
                    dview[0].EndEdit();
                }
            }
        }

        //! Select value based on m_SelectValue
        DbAssignEnumItem SelectValueInt()
        {
            foreach (DbAssignEnumItem item in m_Collection)
            {
                if (item.m_Value != null && item.m_Value.Equals(m_SelectedValue))
                {
                    m_SelectedValue = null;
                    return item;
                }
            }
            m_SelectedValue = null;
            return null;
        }

        /// <summary>
        /// The selected item's filler reports whether it set all provided parameters. If it did
        /// not, or nothing is selected, every declared parameter is reset to null inside one
        /// ProvidedUpdateBegin/End bracket.
        /// </summary>
        void UpdateProvided()
        {
            if (m_ProvidedPars == null) return;

            bool all_filled = false;
            if (m_SelectedItem != null && m_SelectedItem.m_Filler != null)
                all_filled = m_SelectedItem.m_Filler.SetProvidedPars(m_ProvidedPars, m_SelectedItem);

            if (!all_filled)
            {
                m_View.ProvidedUpdateBegin();
                foreach (string provided in m_ProvidedPars)
                    m_View.SetProvidedPar(provided, null);
                m_View.ProvidedUpdateEnd();
            }
        }

        /// <summary>
        /// Returns early during this binding's own write-backs (m_Change); a Disabled binding only
        /// becomes inaccessible.
        /// </summary>
        public override sealed void SetData(SetDataEvent e)
        {
            if (m_Change)
                return;

            if (Disabled)
            {
                Accessible = false;
                return;
            }

            DbAssignEnumItem Select = null;

            // Unbound lists are refilled on every call. Column-bound lists are refilled only when
            // GetParFromEvent reports a parameter other than 0.
            if (m_Column == null || GetParFromEvent(e) != 0)
            {
                m_Collection.Clear();
                foreach (DbAssignEnumFiller filler in m_Fillers)
                    filler.Fill(m_Collection);
            }

            if (m_Column != null)
            {
                DataView dview = GetPar(0);
                // An empty or missing bound view returns here without reselecting, so the previous
                // m_SelectedItem is kept even though the list may have been rebuilt.
                if (dview == null || dview.Count == 0)
                    return;

                object val = dview[0][m_Column];

                // A null or DBNull bound value throws; a non-null value with no matching item
                // leads to a null selection.
                if (val == null || val.GetType() == typeof(DBNull))
                    throw new SystemException("Parameter not loaded");
                else
                {
                    foreach (DbAssignEnumItem item in m_Collection)
                    {
                        if (val.Equals(item.m_Value))
                        {
                            Select = item;
                            break;
                        }
                    }
                }
            }
            else
            {
                if (m_SelectedValue != null)
                    Select = SelectValueInt();
                else if (m_SelectedItem != null)
                {
                    // After a refill the old item object is usually gone, so the previous
                    // selection is also found through equal filler data.
                    foreach (DbAssignEnumItem item in m_Collection)
                        if (m_SelectedItem == item || (m_SelectedItem.m_FillerData != null &&
                            m_SelectedItem.m_FillerData.Equals(item.m_FillerData)))
                        {
                            Select = item;
                            break;
                        }
                }
            }

            // SelectItemInt runs under m_Change so that writes made by ValueChanged handlers do
            // not re-enter SetData.
            m_Change = true;
            SelectItemInt(Select);
            m_Change = false;
        }
    }
}
