/*
 * Binds a FastDataGrid to the DataView that the owning view returns for one parameter, and keeps a
 * decimal ordering column consistent when rows are inserted, removed, moved up or down, or dragged
 * with the mouse. Operations that need database work run in two phases. The public method stores
 * its arguments in fields and opens an Accessor batch with Begin(callback). It then queues reads,
 * inserts or deletes and calls End, and the callback later reads those fields back. Those fields
 * are therefore shared state, and another operation must not overwrite them before the pending
 * callback has run. When the selection changes, a column of the selected row is pushed to the view
 * as a provided parameter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using CommonUtils;

namespace Wrapper
{
	public class DbAssignFastDataGrid : DbAssignItem
	{
		public FastDataGrid m_Grid;
		Label m_Caption;
		/// <summary>
		/// Index passed to GetNeededPar to get the DataView that the grid shows and that every
		/// operation edits.
		/// </summary>
		int m_Par;
		string m_ProvidedPar;
		string m_ProvidedColumn;

		/// <summary>
		/// Arguments kept for the pending callback of Insert, Add or Remove. In m_Val, -1 means
		/// that the position must be computed.
		/// </summary>
		string m_ValCol;
		DataRow m_SelRow;
		decimal m_Val;
		string m_Table;
		int m_SortIdx;
		string m_Key;
		string m_InsertKey;
		string m_KeyCol;
		DbColFill[] m_Defs;
		bool m_AddBegin;
		WrapperVoidDel m_Done;
		/// <summary>
		/// Name of the decimal column that holds row positions. When it is null, reordering,
		/// dragging and order upkeep on insert and remove are switched off.
		/// </summary>
		string m_Order;
		/// <summary>
		/// Row pressed on by the last MouseDown. m_Moving becomes true once the mouse moves with
		/// the left button held, and MouseUp needs both before it drops the row.
		/// </summary>
		DataRow m_MoveRow;
		bool m_Moving;
		Cursor m_DragCursor;

		public DbAssignFastDataGrid(DbBasicView view, FastDataGrid grid, Label caption, int par) : base(view)
		{
			m_Grid = grid;
			m_Caption = caption;
			m_Par = par;
			m_Grid.SelectedRowChanged += new SelectedRowChangedEventHandler(grid_SelectedRowChanged);
			m_Grid.MouseDown += new MouseEventHandler(m_Grid_MouseDown);
			m_Grid.MouseUp += new MouseEventHandler(m_Grid_MouseUp);
			m_Grid.MouseMove += new MouseEventHandler(m_Grid_MouseMove);
			m_Grid.ComboBoxPopulated += new EventHandler(m_Grid_ComboBoxPopulated);
		}

		public override void SetEnabled(bool value)
		{
			m_Grid.Enabled = value;
			if (m_Caption != null) m_Caption.Enabled = value;
		}

		public override void Fill()
		{
			// Accessible becomes false when the parameter has no view, and the grid then gets a
			// null DataView.
			DataView def = GetNeededPar(m_Par);
			Accessible = def != null;
			m_Grid.DataView = def;
		}

		public void AddProvidedPar(string par_name, string column)
		{
			if (par_name == null || par_name == "") throw new System.SystemException("Parameter name cannot be null or not specified");
			if (column == null || column == "") throw new System.SystemException("Column name cannot be null or not specified");
			m_ProvidedPar = par_name;
			m_ProvidedColumn = column;
		}

		void grid_SelectedRowChanged(DataRow row)
		{
			// No provided parameter registered means selection changes are not forwarded. A null
			// row sends an empty string.
			if (m_ProvidedPar == null) return;
			m_View.ProvidedUpdateBegin();
			if (row == null)
				m_View.SetProvidedPar(m_ProvidedPar, "");
			else
				m_View.SetProvidedPar(m_ProvidedPar, row[m_ProvidedColumn]);
			m_View.ProvidedUpdateEnd();
		}

		/// <summary>
		/// Inserts a row at the selected row's position. It does nothing without a selection, and
		/// ReadDone continues after the value column is read.
		/// </summary>
		public void Insert(string table, string key, string val_col, int sort_idx, params DbColFill[] defs)
		{
			m_SelRow = m_Grid.GetSelectedRow();
			if (m_SelRow == null) return;
			m_SortIdx = sort_idx;
			m_Table = table;
			m_Key = key;
			m_ValCol = val_col;
			m_Defs = defs;
			m_View.Accessor.Begin(new WrapperVoidDel(ReadDone));
			m_View.Accessor.ReadColumns(m_Table, m_ValCol);
			m_View.Accessor.End();
		}
		void ReadDone()
		{
			// Only a decimal position on the selected row is accepted. Any other value ends the
			// operation before anything is inserted.
			if (m_ValCol != null)
			{
				if (!(m_SelRow[m_ValCol] is decimal)) return;
				m_Val = (decimal)m_SelRow[m_ValCol];
			}
			else
				m_Val = (decimal)(-1);

			DataView def = GetNeededPar(m_Par);
			DataRow[] rows = def.Table.Select();
			// With no value column, Begin(null) is used, so InsertDone never runs: no defaults are
			// copied and the grid is not re-sorted.
			if (string.IsNullOrEmpty(m_ValCol)) 	m_View.Accessor.Begin(null);
			else
			{
				// Frees the slot by shifting every row at or after it. With 3 selected, rows 3, 4
				// and 5 become 4, 5 and 6, and the new row takes 3 in InsertDone.
				foreach (DataRow row in rows)
				{
					if ((decimal)row[m_ValCol] >= m_Val)
					{
						row[m_ValCol] = ((decimal)row[m_ValCol])+(decimal)1;
						row.EndEdit();
					}
				}
				m_View.Accessor.Begin(new WrapperVoidDel(InsertDone));
			}
			m_View.Accessor.Insert(m_Table, m_Key, new DbColFill[0]);
			m_View.Accessor.End();
		}
		void InsertDone()
		{
			// Acts only when the accessor reports a last inserted row. It copies the stored column
			// defaults, then the position, commits with EndEdit, re-sorts and calls the stored
			// done callback.
			if (m_View.Accessor.m_LastInserted != null)
			{
				if (m_Defs != null)
				{
					foreach (DbColFill def in m_Defs)
						m_View.Accessor.m_LastInserted[def.m_Column] = def.m_Value;
				}
				if (!string.IsNullOrEmpty(m_ValCol))
					m_View.Accessor.m_LastInserted[m_ValCol] = m_Val;
				m_View.Accessor.m_LastInserted.EndEdit();
				m_Grid.SortBy(m_SortIdx,true);
				if(m_Done != null)
					m_Done();
			}
		}

		/// <summary>
		/// Reads the rows of the table for the key, then AddReadDone computes the position and
		/// inserts. A value of -1 asks for a computed position, and add_to_begin chooses the front
		/// instead of the end.
		/// </summary>
		public void Add(string table, string key, string insert_key, string key_col, string val_col, decimal val, bool add_to_begin, WrapperVoidDel done)
		{
			m_ValCol = val_col;
			m_AddBegin = add_to_begin;
			m_Table = table;
			m_Key = key;
			m_Val = val;
			m_InsertKey = insert_key;
			m_KeyCol = key_col;
			m_Done = done;
			m_View.Accessor.Begin(new WrapperVoidDel(AddReadDone));
			m_View.Accessor.ReadRows(table, key);
			m_View.Accessor.End();
		}

		public void Add(string table, string key, string insert_key, string key_col, string val_col, decimal val, WrapperVoidDel done)
		{
			Add(table, key, insert_key, key_col, val_col, val, false, done);
		}

		public void Add(string table, string key, string insert_key, string key_col, string val_col, decimal val)
		{
			Add(table, key, insert_key, key_col, val_col, val, false, null);
		}

		void AddReadDone()
		{
			DbDataTable dt = m_View.Accessor.GetTable(m_Table);
			if (dt == null) return;
			// A caller-given position (anything but -1) or an empty value column skips the
			// computation.
			if (m_Val == (decimal)(-1) && m_ValCol != "")
			{
				if (m_AddBegin == false)
				{
					// Takes the largest position among rows whose key column equals the key, plus
					// one. Positions 0, 1 and 4 give 5, and no rows gives 0. A non-decimal value
					// ends the operation without inserting.
					decimal max = -1;
					DataRow[] rows = dt.Select(m_KeyCol + "=" + m_View.Accessor.FormatParam(m_Key));
					foreach (DataRow row in rows)
					{
						if (!(row[m_ValCol] is decimal)) return;
						if ((decimal)row[m_ValCol] > max) max = (decimal)row[m_ValCol];
					}
					m_Val = ++max;
				}
				else
				{
					// Adding to the front shifts every matching row up by one so that the new row
					// can take 0.
					DataRow[] rows = dt.Select(m_KeyCol + "=" + m_View.Accessor.FormatParam(m_Key));
					foreach (DataRow row in rows)
					{
						row[m_ValCol] = ((decimal)row[m_ValCol])+(decimal)1;
						row.EndEdit();
					}
					m_Val = 0;
				}
			}
			m_View.Accessor.Begin(new WrapperVoidDel(InsertDone));
			// Uses the insert key, not the read key. Column values are filled in by InsertDone.
			m_View.Accessor.Insert(m_Table, m_InsertKey, new DbColFill[0]);
			m_View.Accessor.End();
		}

		public void Remove(string table, string key, string insert_key, string key_col, string val_col)
		{
			m_ValCol = val_col;
			m_Table = table;
			m_Key = key;
			m_InsertKey = insert_key;
			m_KeyCol = key_col;
			m_View.Accessor.Begin(new WrapperVoidDel(RemoveReadDone));
			m_View.Accessor.ReadRows(table, key);
			m_View.Accessor.End();
		}

		void RemoveReadDone()
		{
			DbDataTable dt = m_View.Accessor.GetTable(m_Table);
			if (dt == null) return;

			DataRow row_for_del = m_Grid.GetSelectedRow();
			if (row_for_del == null) return;
			// Closes the gap left by the deleted row: matching rows with a greater position are
			// decreased by one. Deleting 2 from 0 to 4 turns 3 and 4 into 2 and 3. A non-decimal
			// value stops before the delete.
			if (m_ValCol != "")
			{
				DataRow[] rows = dt.Select(m_KeyCol + "=" + m_View.Accessor.FormatParam(m_Key) + 
					string.Format("AND {0}>{1}", m_ValCol, (decimal)row_for_del[m_ValCol]));
				foreach (DataRow row in rows)
				{
					if (!(row[m_ValCol] is decimal)) return;
					row[m_ValCol] = ((decimal)row[m_ValCol])-(decimal)1;
					row.EndEdit();
				}
			}

			m_View.Accessor.Begin(null);
			m_View.Accessor.Delete(row_for_del);
			m_View.Accessor.End();
		}

		public string Order
		{
			get
			{
				return m_Order;
			}
			set
			{
				m_Order = value;
			}
		}

		public void ChangeSelectedRowOrderUp()
		{
			// Index 0, or -1 when nothing is selected, leaves the order unchanged.
			int rowIndex = m_Grid.SelectedRow;
			if (rowIndex <= 0)
				return;

			ChangeSelectedRowOrder(rowIndex, rowIndex - 1);
		}

		public void ChangeSelectedRowOrderDown()
		{
			int rowIndex = m_Grid.SelectedRow;
			if (rowIndex >= m_Grid.GetRowsCount())
				return;

			ChangeSelectedRowOrder(rowIndex, rowIndex + 1);
		}

		/// <summary>
		/// Appends the row at the end, then the callback moves its order value up to the selected
		/// position.
		/// </summary>
		public void InsertAheadSelectedRow(string key)
		{
			InsertInTheEnd(key, new WrapperVoidDel(InsertAheadSelectedRowDone), null);
		}

		public void InsertBehindSelectedRow(string key)
		{
			InsertInTheEnd(key, new WrapperVoidDel(InsertBehindSelectedRowDone), null);
		}

		/// <summary>
		/// Swaps only the order values of the selected row and the neighbour at rowToMoveIndex,
		/// commits both, and selects rowToMoveIndex. It does nothing if the view, the order name,
		/// the column or either row is missing.
		/// </summary>
		void ChangeSelectedRowOrder(int rowIndex, int rowToMoveIndex)
		{
			DataView dv = GetNeededPar(m_Par);
			if (dv == null) return;
			if (m_Order == null) return;

			int orderIndex = dv.Table.Columns.IndexOf(m_Order);
			if (orderIndex == -1)
				return;

			DataRow row = m_Grid.GetSelectedRow();
			if (row == null)
				return;

			DataRow rowToMove = m_Grid.GetRow(rowToMoveIndex);
			if (rowToMove == null)
				return;

			decimal temp = (decimal)rowToMove[orderIndex];

			rowToMove[orderIndex] = row[orderIndex];
			row[orderIndex] = temp;

			row.EndEdit();
			rowToMove.EndEdit();

			m_Grid.SetSelectedRow(rowToMoveIndex);
		}

		/// <summary>
		/// Gives the new row the last grid row's order plus one; a last value of 7 gives 8. It uses
		/// 0 when the grid is empty or the order column is absent. on_insert is handed to the
		/// accessor batch together with done.
		/// </summary>
		public void InsertInTheEnd(string key, WrapperVoidDel done, WrapperDataRowDel on_insert)
		{
			decimal order = 0;
			DataView dv = GetNeededPar(m_Par);
			if (dv == null) 
				return;

			if (m_Order != null)
			{
				int orderIndex = dv.Table.Columns.IndexOf(m_Order);
				if (orderIndex != -1)
				{
					int cnt = m_Grid.GetRowsCount();
					if (cnt > 0)
					{
						DataRow row = m_Grid.GetRow(cnt - 1);
						if (row != null)
							order = (decimal)row[orderIndex]+(decimal)1;
					}                                                                    
				}
			}

			m_View.Accessor.Begin(done, on_insert);
			// A set order name is written even when the table lacks that column, with the value 0.
			if (m_Order != null)
				m_View.Accessor.Insert(dv.Table.TableName, key, new DbColFill(m_Order, order));
			else 
				m_View.Accessor.Insert(dv.Table.TableName, key, new DbColFill[0]); 
			m_View.Accessor.End();
		}

		void InsertAheadSelectedRowDone()
		{
			DataView dv = GetNeededPar(m_Par);
			if (dv == null) return;
			if (m_Order == null) return;

			int orderIndex = dv.Table.Columns.IndexOf(m_Order);
			if (orderIndex == -1)
				return;

			// Starting from the last index, swaps order values pairwise while moving up. With six
			// rows at indices 0 to 5 and row 2 selected, it swaps (5,4), (4,3) and (3,2). i then
			// reaches 1 and the loop stops, and index 2 is selected.
			int i = dv.Count - 1;
			DataRow row1, row2;

			if (i > 0)
			{
				while ((row1 = m_Grid.GetRow(i--)) != null)
				{
					if (i < m_Grid.SelectedRow)
						break;

					row2 = m_Grid.GetRow(i);
					if (row2 == null)
						break;

					decimal temp = (decimal)row2[orderIndex];

					row2[orderIndex] = row1[orderIndex];
					row1[orderIndex] = temp;

					row1.EndEdit();
					row2.EndEdit();
				}
			}
			m_Grid.SetSelectedRow(i + 1);
		}

		void InsertBehindSelectedRowDone()
		{
			DataView dv = GetNeededPar(m_Par);
			if (dv == null) return;
			if (m_Order == null) return;

			int orderIndex = dv.Table.Columns.IndexOf(m_Order);
			if (orderIndex == -1)
				return;

			int i = dv.Count - 1;
			DataRow row1, row2;

			// Stops one step earlier than the ahead variant (i <= selected). With six rows and row
			// 2 selected, it swaps (5,4) and (4,3), then selects index 3.
			if (i > 0)
			{
				while ((row1 = m_Grid.GetRow(i--)) != null)
				{
					if (i <= m_Grid.SelectedRow)
						break;

					row2 = m_Grid.GetRow(i);
					if (row2 == null)
						break;

					decimal temp = (decimal)row2[orderIndex];

					row2[orderIndex] = row1[orderIndex];
					row1[orderIndex] = temp;

					row1.EndEdit();
					row2.EndEdit();
				}
			}
			m_Grid.SetSelectedRow(i + 1);
		}

		/// <summary>
		/// Plain insert into the view's table. InsertRowDone then selects the last row of the
		/// grid's view.
		/// </summary>
		public void InsertRow(string key)
		{
			DataView dv = GetNeededPar(m_Par);
			if (dv == null) return;
			m_View.Accessor.Begin(new WrapperVoidDel(InsertRowDone));
			m_View.Accessor.Insert(dv.Table.TableName, key, new DbColFill[0]);
			m_View.Accessor.End();
		}

		public void InsertRow(string key, params DbColFill[] def)
		{
			DataView dv = GetNeededPar(m_Par);
			if (dv == null) return;
			m_View.Accessor.Begin(new WrapperVoidDel(InsertRowDone));
			m_View.Accessor.Insert(dv.Table.TableName, key, def);
			m_View.Accessor.End();
		}

		/// <summary>
		/// Asks for a name with DbStdName. It returns null on cancel, or after an error box when
		/// any row of the table already holds that text in the column. Single quotes are doubled so
		/// the text stays one literal in the Select filter.
		/// </summary>
		public string GetUnicateColumnName(string column)
		{
			DataView dv = GetNeededPar(m_Par);
			if (dv == null) return null;

			DbStdName dlg = new DbStdName();
			dlg.Text = National.GetText("COMMON_TITLE");
			if (dlg.ShowDialog() != DialogResult.OK) return null;

			DataRow[] rows = dv.Table.Select(column + "='" + dlg.textBox1.Text.Replace("'", "''") + "'");
			if (rows.Length >= 1)
			{
				DbMessageBox errDlg = new DbMessageBox("COMMON_TITLE_EXIST", "COMMON_ERROR", true);
				errDlg.ShowDialog();
				return null;
			}

			return dlg.textBox1.Text;
		}

		public void InsertUnicateNameRow(string key, string column)
		{
			DataView dv = GetNeededPar(m_Par);
			if (dv == null) return;

			string text = GetUnicateColumnName(column);
			if (text == null) return;

			m_View.Accessor.Begin(new WrapperVoidDel(InsertRowDone));
			m_View.Accessor.Insert(dv.Table.TableName, key, new DbColFill(column, text));
			m_View.Accessor.End();
		}

		public void InsertRowDone()
		{
			if (m_Grid.DataView.Count > 0) m_Grid.SelectedRow = m_Grid.DataView.Count - 1;
		}

		/// <summary>
		/// Does nothing without a selection, when the column is absent, or when the name dialog
		/// returns null.
		/// </summary>
		public void RenameSelectedRow(string column)
		{
			DataRow row = m_Grid.GetSelectedRow();
			if (row == null) return;
			int idx = row.Table.Columns.IndexOf(column);
			if (idx < 0) return;

			string text = GetUnicateColumnName(column);

			if (text != null) row[idx] = text;
		}

		public void RemoveSelectedRow()
		{
			RemoveSelectedRow(null);
		}

		/// <summary>
		/// Before deleting, passes each order value down the rows below the selection. With orders
		/// 0 to 4 and row 1 deleted, rows 2, 3 and 4 receive 1, 2 and 3. Done runs as the batch
		/// callback.
		/// </summary>
		public void RemoveSelectedRow(WrapperVoidDel Done)
		{
			DataRow row_for_del = m_Grid.GetSelectedRow();
			if (row_for_del == null) return;

			DataView dv = GetNeededPar(m_Par);

			if (dv != null)
			{
				if (m_Order != null)
				{
					int orderIndex = dv.Table.Columns.IndexOf(m_Order);
					if (orderIndex != -1)
					{
						int selectedRow = m_Grid.SelectedRow;
						if (selectedRow != -1)
						{
							DataRow row;
							decimal temp = (decimal)row_for_del[orderIndex];
							while ((row = m_Grid.GetRow (++selectedRow)) != null)
							{
								decimal temp2 = (decimal)row[orderIndex];
								row[orderIndex] = temp;
								temp = temp2;
							}
						}
					}
				}
			}

			m_View.Accessor.Begin(Done);
			m_View.Accessor.Delete(row_for_del);
			m_View.Accessor.End();
		}

		/// <summary>
		/// Queues a delete for every row of the view's underlying table in one batch with no
		/// callback, including rows that the view's filter hides.
		/// </summary>
		public void RemoveAll()
		{
			m_View.Accessor.Begin(null);
			DataView dv = GetNeededPar(m_Par);
			if (dv != null)
			{
				foreach (DataRow row in dv.Table.Rows)
				{
					m_View.Accessor.Delete(row);
				}
			}
			m_View.Accessor.End();
		}

		/// <summary>
		/// Shows the drag cursor while the left button is held after a press on a row. The cursor
		/// is built once from the drag resource icon and then reused.
		/// </summary>
		void m_Grid_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_Order == null || !m_Grid.IsInDataArea(e.Location)) return;

			if (e.Button == System.Windows.Forms.MouseButtons.Left && m_MoveRow != null)
			{
				if (m_DragCursor == null)
				{
					System.Drawing.Bitmap bitmap = global::Wrapper.Properties.Resources.drag.ToBitmap();
					IntPtr ptr = bitmap.GetHicon();
					bitmap.Dispose();
					m_DragCursor = new Cursor(ptr);
				}
				m_Grid.Cursor = m_DragCursor;				
				m_Moving = true;
			}
		}

		void m_Grid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (m_Order == null || !m_Grid.IsInDataArea(e.Location)) return;

			m_Grid.Cursor = System.Windows.Forms.Cursors.Default;

			// The drop needs a row under the pointer that differs from the pressed row, and the
			// mouse must have moved. An early return here leaves m_MoveRow set.
			DataRow To = m_Grid.GetRowMouseAt(e.Y);
			if (To == null || m_MoveRow == null || To == m_MoveRow || !m_Moving) return;	

			m_Moving = false;

			decimal ToOrd = (decimal)To[m_Order];
			List<DataRow> lst = new List<DataRow>();
			DataRow[] rows = m_Grid.GetRows();

			// Moving up (for example 5 to 2) raises the rows from 2 to 4 by one and gives the
			// moved row 2. Moving down (2 to 5) lowers the rows from 3 to 5 by one and gives the
			// moved row 5.
			if ((decimal)m_MoveRow[m_Order] > ToOrd)
			{
				foreach(DataRow r in rows) 
					if((decimal)r[m_Order] >= ToOrd && (decimal)r[m_Order] <= (decimal)m_MoveRow[m_Order]) 
						lst.Add(r);
				if(lst.Count < 1) 
					return;
				foreach(DataRow r in lst) 
				{
					if(r == m_MoveRow)	
						r[m_Order] = ToOrd; 
					else 
						r[m_Order] = (decimal)r[m_Order] + (decimal)1;
				}
			}
				
			else
			{
				foreach(DataRow r in rows) 
					if((decimal)r[m_Order] >= (decimal)m_MoveRow[m_Order] && (decimal)r[m_Order] <= ToOrd) 
						lst.Add(r);
					if(lst.Count < 1) 
						return;
					foreach(DataRow r in lst) 
					{
						if(r == m_MoveRow)	
							r[m_Order] = ToOrd; 
						else 
							r[m_Order] = (decimal)r[m_Order] - (decimal)1;
					}
			}
			foreach (DataRow r in lst) r.EndEdit();

			m_MoveRow = null;
		}

		void m_Grid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A press while the grid's combo box is visible does not start a drag.
			if (m_Order == null || m_Grid.GetComboBox().Visible || !m_Grid.IsInDataArea(e.Location)) return;
			
			m_MoveRow = m_Grid.GetRowMouseDown();
			m_Moving = false;
		}

		/// <summary>
		/// Populating the combo box drops the pressed row, so no drag follows that click.
		/// </summary>
		void m_Grid_ComboBoxPopulated(object sender, EventArgs e)
		{
			m_MoveRow = null;
		}

		/// <summary>
		/// Registers a DbAssignFastDataGridRefill for the given parameter and columns with the view
		/// that owns this grid.
		/// </summary>
		public void AddRefillPar(int Par, params DbAssignColumn[] Columns)
		{
			GetView().AddAssign(new DbAssignFastDataGridRefill(this, Par, Columns));
		}

		public void AddRefillPar(int Par, string Column, System.Type type)
		{
			AddRefillPar(Par, new DbAssignColumn(Column, type));
		}

	}
}
