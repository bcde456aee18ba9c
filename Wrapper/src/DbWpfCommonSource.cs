/*
 * Base for objects that sit between a database-backed view and WPF controls, exposing a Data value
 * and an Enabled flag as dependency properties for controls to bind to. Subclasses call Init and
 * register named data views with AddDataView; AddAssign then turns each one into a parameter of a
 * DbWpfAssignCommon that the view receives. Each Data change is routed by m_ChangeFromDb: changes
 * made inside DbChangesBegin/End raise DbPropertyChanged, and all others count as user edits that
 * call UserDataChanged and raise UserPropertyChanged. OnClear and OnExit tear down bindings and
 * notify Exited listeners.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Wrapper
{
	public abstract class DbWpfCommonSource : DependencyObject
	{
		public static readonly DependencyProperty EnabledProperty = DependencyProperty.Register("Enabled",typeof(bool),typeof(DbWpfCommonSource),new UIPropertyMetadata(false));
		public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(Object), typeof(DbWpfCommonSource), 
			new UIPropertyMetadata(null));
  
		public delegate void PropertyChangedDel(DependencyPropertyChangedEventArgs e);
		public event WrapperVoidDel Exited;		
		public event PropertyChangedDel UserPropertyChanged;
		public event PropertyChangedDel DbPropertyChanged;

		/// <summary>
		/// Holds the parameter requested for one data view and, after AddAssign, the index m_Assign
		/// returned for it; m_Par stays -1 until then.
		/// </summary>
		sealed class Item
		{
			public int m_NeededPar;
			public int m_Par;
			public bool m_AcceptEmtpy;
			public DbAssignColumn[] m_Columns;

			public Item(int par, bool acceptEmpty, params DbAssignColumn[] columns)
			{
				m_NeededPar = par;
				m_AcceptEmtpy = acceptEmpty;
				m_Columns = columns;
				m_Par = -1;
			}
		}

		public bool Enabled
		{
			get { return (bool)GetValue(EnabledProperty); }
			set { SetValue(EnabledProperty, value); }
		}
		public Object Data
		{
			get { return GetValue(DataProperty); }
			set { SetValue(DataProperty, value); }
		}

		/// <summary>
		/// Keyed by the id given to AddDataView; single-column sources use "DATA", the id
		/// GetDataView() looks up.
		/// </summary>
		Dictionary<string, Item> m_AssignItems;
		protected DbWpfView m_View;
		protected DbWpfAssignCommon m_Assign;
		internal bool m_ChangeFromDb;
		internal bool m_ChangeFromUser;		
		protected List<FrameworkElement> m_Elements;
		/// <summary>
		/// Nesting depth of UserChangesBegin/End; m_ChangeFromUser is cleared only when this
		/// returns to zero.
		/// </summary>
		int m_UserChanges;

		protected DbAccessor Accessor { get { return m_View.Accessor; } }

		public DbWpfCommonSource(DbWpfView view)
		{
			m_View = view;
		}

		/// <summary>
		/// Must run after every AddDataView call, since only items already in m_AssignItems receive
		/// a parameter index.
		/// </summary>
		internal void AddAssign()
		{
			foreach (Item ai in m_AssignItems.Values)
			{
				ai.m_Par = m_Assign.AddPar(ai.m_NeededPar, ai.m_AcceptEmtpy, ai.m_Columns);
			}
			m_View.AddAssign(m_Assign);
		}
		internal DbWpfAssignCommon GetAssign()
		{
			return m_Assign;
		}

		/// <summary>
		/// Runs Exit and the Exited handlers first, then unbinds IsEnabled from each element added
		/// through AddElement and resets Data to null.
		/// </summary>
		internal void OnClear()
		{	
			OnExit();
			foreach (FrameworkElement element in m_Elements)
			{
				BindingOperations.ClearBinding(element, UIElement.IsEnabledProperty);
			}
			SetValue(DataProperty, null);
		}

		internal void OnExit()
		{
			Exit();
			if (Exited != null)
			{
				Exited();
			}
		}

		protected virtual void UserDataChanged(Object data, DependencyProperty property, Object oldValue, Object newValue)
		{
		}

		public void AddDataView(int par, String uniqueId, bool acceptEmpty, String column, Type type)
		{
			AddDataView(par, uniqueId, acceptEmpty, new DbAssignColumn(column, type));
		}
		/// <summary>
		/// A repeated uniqueId throws through DbExc rather than replacing the earlier entry.
		/// </summary>
		public void AddDataView(int par, String uniqueId, bool acceptEmpty, params DbAssignColumn[] columns)
		{
			if (m_AssignItems.ContainsKey(uniqueId))
			{   
				DbExc.Throw("UniqueId id must be unique.");
			}
			m_AssignItems.Add(uniqueId, new Item(par, acceptEmpty, columns));
		}
		public DataView GetDataView()
		{
			return GetDataView("DATA");
		}
		/// <summary>
		/// Returns null for an unknown id; for a known one, whatever m_Assign holds at its
		/// parameter index.
		/// </summary>
		public DataView GetDataView(String uniqueId)
		{
			Item item = null;
			m_AssignItems.TryGetValue(uniqueId, out item);
			if (item == null)
			{
				return null;
			}
			else
			{
				return m_Assign.GetPar(item.m_Par);
			}
		}
		public DataRow GetDataRow(String uniqueId)
		{
			Item item = null;
			m_AssignItems.TryGetValue(uniqueId, out item);
			if (item == null)
			{
				return null;
			}
			DataView dv = m_Assign.GetPar(item.m_Par);
			return (dv != null && dv.Count>0) ? dv[0].Row : null;
		}
		/// <summary>
		/// Select filters the whole underlying table, so the view's own row filter does not apply;
		/// a missing or empty view yields null, not an empty array.
		/// </summary>
		public DataRow[] GetDataRows(String uniqueId, String select)
		{
			Item item = null;
			m_AssignItems.TryGetValue(uniqueId, out item);
			if (item == null)
			{
				return null;
			}
			DataView dv = m_Assign.GetPar(item.m_Par);
			return (dv != null && dv.Count > 0) ? dv.Table.Select(select) : null;		
		}  
		public DataRow GetDataRow(String uniqueId, String select)
		{
			Item item = null;
			m_AssignItems.TryGetValue(uniqueId, out item);
			if (item == null)
			{
				return null;
			}
			DataView dv = m_Assign.GetPar(item.m_Par);
			if (dv == null || dv.Count == 0)
			{
				return null;
			}
			DataRow[] rows = dv.Table.Select(select);
			return rows.Length != 0 ? rows[0] : null;
		}
		
		/// <summary>
		/// Called from subclass Init; it recreates the dictionary, assign object and element list,
		/// so any earlier registrations are dropped.
		/// </summary>
		protected void Init()
		{
			SetValue(EnabledProperty, false);
			m_ChangeFromDb = false;
			m_ChangeFromUser = false;
			m_AssignItems = new Dictionary<string, Item>();
			m_Assign = new DbWpfAssignCommon(m_View, this);
			m_Elements = new List<FrameworkElement>();
		}
		
		/// <summary>
		/// Marks the change as coming from the database so clearing Data raises DbPropertyChanged
		/// rather than counting as a user edit, then restores the previous flag so a surrounding
		/// DbChangesBegin/End bracket stays intact.
		/// </summary>
		public void ClearData()
		{
			bool from_db = m_ChangeFromDb;
			m_ChangeFromDb = true;
			SetValue(DataProperty, null);
			m_ChangeFromDb = from_db;
		}
		protected void AddDataProperty(DbWpfCommonDataObject dataObject)
		{
			dataObject.SetSource(this);
			SetDataProperty(dataObject);
		}
		/// <summary>
		/// Data is set only when the old value is null or differs by Equals; e.g. a row value of 5
		/// arriving while Data already holds 5 is skipped.
		/// </summary>
		protected void SetDataProperty(Object data)
		{
			Object oldData = GetValue(DataProperty);
			if (oldData == null)
			{
				SetValue(DataProperty, data);
			}
			else if (!oldData.Equals(data))
			{
				SetValue(DataProperty, data);
			}
		}
		protected void SetEnabledProperty(bool value)
		{
			if (!Enabled.Equals(value))
			{
				Enabled = value;
			}
		}
		/// <summary>
		/// Binds the element's IsEnabled one-way to this source's Enabled, so every registered
		/// control enables and disables with the source.
		/// </summary>
		public void AddElement(FrameworkElement element)
		{
			if (element == null)
			{
				DbExc.Throw("Parameter 'element' cannot be null.");
			}
			m_Elements.Add(element);
			Binding b = new Binding("Enabled");
			b.Source = this;
			b.Mode = BindingMode.OneWay;
			element.SetBinding(UIElement.IsEnabledProperty, b);
		}
		public void SetDataContext(FrameworkElement element)
		{
			AddElement(element);
			element.DataContext = this;
		}
		/// <summary>
		/// Enabled changes stop here, so only other properties such as Data reach the user/database
		/// routing.
		/// </summary>
		protected sealed override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			if (e.Property != EnabledProperty)
			{
				OnPropertyChanged(this, e);
			}
		}
		/// <summary>
		/// A user edit is bracketed by UserChangesBegin/End, so m_ChangeFromUser stays true while
		/// UserDataChanged and the UserPropertyChanged handlers run, even through nested changes.
		/// </summary>
		void OnPropertyChanged(Object dataObject, DependencyPropertyChangedEventArgs e)
		{
			if (!m_ChangeFromDb)
			{
				UserChangesBegin();
				UserDataChanged(this, e.Property, e.OldValue, e.NewValue);
				if (UserPropertyChanged != null)
				{
					UserPropertyChanged(e);
				}
				UserChangesEnd();
			}
			else
			{
				OnDbPropertyChanged(e);
			}
		}
		internal void OnDbPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			if (DbPropertyChanged != null)
			{
				DbPropertyChanged(e);
			}
		}
		/// <summary>
		/// Lets code outside this class push a property change through the same user/database
		/// routing as Data.
		/// </summary>
		internal void CommonDataChanged(Object dataObject, DependencyPropertyChangedEventArgs e)
		{
			OnPropertyChanged(dataObject, e);
		}
		internal void UserChangesBegin()
		{
			m_ChangeFromUser = true;
			m_UserChanges++;
		}
		internal void UserChangesEnd()
		{
			m_UserChanges--;
			if (m_UserChanges == 0)
			{
				m_ChangeFromUser = false;
			}
		}
		/// <summary>
		/// These do not nest: DbChangesEnd always clears the flag, unlike the counted user changes.
		/// </summary>
		internal void DbChangesBegin()
		{
			m_ChangeFromDb = true;
		}
		internal void DbChangesEnd()
		{
			m_ChangeFromDb = false;
		}
		public abstract void DbDataChanged(SetDataEvent e);
		protected abstract  void Exit(); 
	}
}
