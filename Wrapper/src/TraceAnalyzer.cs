using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Wrapper.Trace;

namespace Wrapper
{
	internal abstract class TraceAnalyzer
	{
		#region Public_delegate
		/// <summary>
		/// Delegate called whenthe trace analyzer create a new address and
		/// that the SimpleMemoryMgr settings is set to true.
		/// </summary>
		public delegate void AddressCreated(TraceAddress Addr);
		#endregion
		#region Public_member_variables
		/// <summary>
		/// Optional text that may be used to identify the analyzer.
		/// </summary>
		public readonly string m_Text;

		/// <summary>
		/// Type of the control to be instance for the analyzer settings
		/// </summary>
		public Type m_SettingsType;

		/// <summary>
		/// Control of the analyzer settigns
		/// </summary>
		protected TraceAnalyzerControl m_SettingsControl;

		/// <summary>
		/// Analyzer preferences to be serialized
		/// </summary>
		protected Type m_PreferencesType;

		/// <summary>
		/// Analyzer dependencies configuration
		/// </summary>
		protected TraceAnalyzerDependencies m_Dependencies;

		/// <summary>
		/// Define if analyzer needs database access
		/// </summary>
		protected bool m_NeedDb;

		/// <summary>
		/// Type of the control to be instance for the analyzer display
		/// </summary>
		public Type m_DisplayType;

		/// <summary>
		/// Control of the analyzer displayer
		/// </summary>
		private TraceAnalyzerControl m_DisplayControl;

		/// <summary>
		/// Status label of the analyzer (progress info)
		/// </summary>
		protected System.Windows.Forms.Label m_StatusLabel;
		#endregion

		#region Internal_member_variables
		/// <summary>
		/// Pointer on the analyzer manager
		/// </summary>
		public TraceAnalyzerManager m_Tm;

		/// <summary>
		/// Execution order
		/// </summary>
		public int m_Order;

		/// <summary>
		/// Name of the DB file
		/// </summary>
		public string m_ActFileName;

		/// <summary>
		/// Db accessor
		/// </summary>
		public DbAccessor m_Accessor;

		/// <summary>
		/// Requested list of db table columns
		/// </summary>
		public List<DbTableDef> m_DbTables;

		/// <summary>
		/// Table of the analyzer for the allowed trace identifiers
		/// </summary>
		public TraceAnalyzerTraceIds m_TraceIds;
		#endregion

		#region Properties
		public TraceAnalyzerControl SettingsControl
		{
			get
			{
				return m_SettingsControl;
			}
			set
			{
				m_SettingsControl = value;
			}
		}

		public Type PreferencesType
		{
			get
			{
				return m_PreferencesType;
			}
		}

		public TraceAnalyzerDependencies Dependencies
		{
			get
			{
				return m_Dependencies;
			}
			set
			{
				m_Dependencies = value;
			}
		}
		
		public bool NeedDb
		{
			get
			{
				return m_NeedDb;
			}
			set
			{
				m_NeedDb = value;
			}
		}

		public TraceAnalyzerControl DisplayControl
		{
			get
			{
				return m_DisplayControl;
			}
			set
			{
				m_DisplayControl = value;
			}
		}

		public System.Windows.Forms.Label StatusLabel
		{
			get
			{
				return m_StatusLabel;
			}
			set
			{
				m_StatusLabel = value;
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Initialize the analyzer.
		/// </summary>
		/// <param name="text">Optional description text for the analyzer.</param>
		public TraceAnalyzer(string text)
		{
			m_NeedDb = false;
			// -1 is the order before any value is assigned.
			m_Order = -1;
			m_Text = text;
		}
		#endregion

		#region Event_methods
		/// <summary>
		/// Method called by the analyzer manager when a trace is recorded.
		/// </summary>
		public virtual void Analyze(TraceRecordBase record)
		{
		}

		public virtual void Init()
		{
		}

		public virtual void Start()
		{
		}

		public virtual void Display()
		{
		}

		public virtual void LoadSettings(object Pref)
		{
		}

		/// <summary>
		/// Method called by the analyzer manager when the analyzer managaer processing is done
		/// This method my be overridden
		/// </summary>
		public virtual void Stop()
		{
		}
		#endregion

		#region Public_accessor methods
		public void AddSettingsControl(System.Type Control)
		{
			// Only the direct base type is checked, so a control deriving from a subclass of
			// TraceAnalyzerControl is rejected.
			if (Control.BaseType == typeof(TraceAnalyzerControl))
			{
				m_SettingsType = Control;
			}
			else
			{
				throw new SystemException(string.Format("Type {0} must inherit from TraceAnalyzerControl but inherites from {1}", Control.ToString(), Control.BaseType.ToString()));
			}
		}

		public void AddDisplayControl(System.Type Control)
		{
			// Same direct-base rule as AddSettingsControl; an indirect subclass throws.
			if (Control.BaseType == typeof(TraceAnalyzerControl))
			{
				m_DisplayType = Control;
			}
			else
			{
				throw new SystemException(string.Format("Type {0} must inherit from TraceAnalyzerControl but inherites from {1}", Control.ToString(), Control.BaseType.ToString()));
			}
		}
		
		/// <summary>
		/// Associated analyzer preferences type
		/// </summary>
		/// <param name="Type">Preferences type</param>
		public void AddPreferences(System.Type Type)
		{
			m_PreferencesType = Type;
		}

		/// <summary>
		/// Defines the columns needed on database
		/// </summary>
		/// <param name="Table">Table name</param>
		/// <param name="Columns">Array of columns name</param>
		public void AddNeededDbColumns(string Table, string Columns)
		{
			// The list is created on first use, so it stays null for an analyzer that never
			// requests columns.
			if (m_DbTables == null)
			{
				m_DbTables = new System.Collections.Generic.List<DbTableDef>();
			}
			m_DbTables.Add(new DbTableDef(Table, Columns));
		}

		/// <summary>
		/// Save analyzer settings
		/// </summary>
		/// <param name="pref"></param>
		protected void SaveSettings(object pref)
		{
			string AnalyzerName = GetName(this);
			if (AnalyzerName == null)
			{
				return;
			}

			// Without a preferences type set by AddPreferences, nothing is saved and no error is
			// raised.
			if (m_PreferencesType == null)
			{
				return;
			}
			
			// Create the unique config file name
			string configFile = WrapperMain.m_AppStorage.GetConfigFilePath(AnalyzerName + ".xml");

			// Serialize the settings
			CommonUtils.Serializer.Serialize(m_PreferencesType, configFile, pref);
		}

		public void AddTraceIds(params string[] Ids)
		{
			// The table is created on first use and bound to this analyzer.
			if (m_TraceIds == null)
			{
				m_TraceIds = new TraceAnalyzerTraceIds(this);
			}
			m_TraceIds.Add(Ids);
		}

		public void AddTraceId(string Id, OnTraceRecord Callback)
		{
			if (m_TraceIds == null)
			{
				m_TraceIds = new TraceAnalyzerTraceIds(this);
			}
			m_TraceIds.Add(Id, Callback);
		}

		public OnTraceRecord GetTraceIdCallback(int Id)
		{
			// Requires at least one earlier AddTraceIds or AddTraceId call, otherwise m_TraceIds
			// is null.
			return m_TraceIds.GetCallback(Id);
		}

		public void AddDependencies(Type AnalyzerType)
		{
			// Same direct-base rule applies here. m_Dependencies is never created in this class,
			// so it must be assigned before this is called.
			if (AnalyzerType.BaseType != typeof(TraceAnalyzer))
			{
				throw(new SystemException(string.Format("'{0}' does not derive from TraceAnalyzer class.", AnalyzerType)));
			}
			m_Dependencies.Add(AnalyzerType);
		}

		public TraceAddress GetAddress(int Id)
		{
			return GetAddressById(Id);
		}

		public TraceAddress GetAddress(Type AddressType, params object[] Value)
		{
			if (AddressType == null)
			{
				throw new SystemException("Type cannot be null.");
			}
			// Only looks up the address; unlike the overloads taking a record, it never creates or
			// updates one.
			return m_Tm.m_AllAddress.GetAddressByTypeAndValue(AddressType, null, Value);
		}

		public TraceAddress GetAddress(Type AddressType, TraceRecordBase Rec, params object[] Value)
		{
			uint DiffTime = 0;

			return GetAddress(AddressType, Rec, null, null, out DiffTime, Value);
		}

		public TraceAddress GetAddress(Type AddressType, TraceRecordBase Rec, AddressCreated Created, params object[] Value)
		{
			uint DiffTime = 0;

			return GetAddress(AddressType, Rec, Created, null, out DiffTime, Value);
		}

		public TraceAddress GetAddress(Type AddressType, TraceRecordBase Rec, AddressCreated Created, string Status, params object[] Value)
		{
			uint DiffTime = 0;

			return GetAddress(AddressType, Rec, Created, Status, out DiffTime, Value);
		}

		public TraceAddress GetAddress(Type AddressType, TraceRecordBase Rec, AddressCreated Created, string Status, out uint DiffTime, params object[] Value)
		{
			if (AddressType == null)
			{
				throw new SystemException("Type cannot be null.");
			}
			if (Rec == null)
			{
				throw new SystemException("TraceRecord cannot be null.");
			}
			// The lookup uses the default comparer (null), so a match depends only on type and
			// value.
			TraceAddress addr = m_Tm.m_AllAddress.GetAddressByTypeAndValue(AddressType, null, Value);
			DiffTime = 0;

			/* not existing so we create it */
			if (addr == null)
			{
				/* Get the constructor for the given type */
				System.Reflection.ConstructorInfo cInfo = AddressType.GetConstructor(new System.Type[]{typeof(TraceAnalyzerManager), typeof(TraceRecordBase), typeof(uint), typeof(object[])});
	
				/* Invoke the constructor with the given parameters */
				addr = (TraceAddress)cInfo.Invoke (new object[]{m_Tm, Rec, Rec.Time, Value});

				/* Set the time */
				addr.Status = "CREATED";
				addr.Time = Rec.Time;

				/* Add the new address to the list of addresses */
				AddAddress(addr);

				addr.LinkTraceRecord(Rec);
			}
			/* if existing, update time */
			else
			{
				if (Status != null)
				{
					addr.Status = Status;
				}
				// DiffTime must be taken before addr.Time is overwritten. For example, a stored
				// time of 100 and a record time of 250 give 150.
				DiffTime = Rec.Time - addr.Time;
				addr.Time = Rec.Time;
				addr.LinkTraceRecord(Rec);
			}
			return addr;
		}

		public TraceAddress[] GetAddress (Type AddressType)
		{
			return GetAddress(AddressType, false, false);
		}

		public TraceAddress[] GetAddress(Type AddressType, bool OnlyModified, bool RemoveModified, params object[] Value)
		{
			// Value is not used for filtering; all addresses of the type, or only the modified
			// ones, are returned.
			List<int> Ids = m_Tm.m_AllAddress.GetAddressIdsByType(AddressType, OnlyModified);
			if (Ids == null || Ids.Count == 0)
			{
				// Returns null, not an empty array, when there are no addresses of the type.
				return null;
			}
			TraceAddress[] Addr = new TraceAddress[Ids.Count];
			int i = 0;
			foreach(int Id in Ids)
			{
				Addr[i] = m_Tm.m_AllAddress.GetAddressById(Id);
				// Set back the modified to the original value
				// The value read is only used to be able to flag the modified
				// variable at the end of the analyzing pass if there is no
				// other modification
				Addr[i].Modified = RemoveModified?false:Addr[i].Modified;
				i++;
			}
			return Addr;
		}

		public TraceAddress CreateAddress (Type AddressType, TraceRecordBase Rec, string Status, params object[] Value)
		{
			/* Get the constructor for the given type */
			System.Reflection.ConstructorInfo cInfo = AddressType.GetConstructor(new System.Type[]{typeof(TraceAnalyzerManager), typeof(TraceRecordBase), typeof(uint), typeof(object[])});

			/* Invoke the constructor with the given parameters */
			TraceAddress addr = (TraceAddress)cInfo.Invoke (new object[]{m_Tm, Rec, Rec.Time, Value});

			/* Set the time */
			addr.Status = "CREATED";
			addr.Time = Rec.Time;

			// The record is linked before the address is registered, the reverse of the order in
			// GetAddress.
			addr.LinkTraceRecord(Rec);

			/* Add the new address to the list of addresses */
			AddAddress(addr);

			return addr;
		}

		public TraceAddress AddAddress(TraceAddress Address)
		{
			// The accessor is set before registration so the stored address carries this
			// analyzer's database accessor.
			Address.m_Accessor = m_Accessor;
			return m_Tm.m_AllAddress.Add(Address);
		}

		public TraceAddress GetAddressByTypeAndValue(System.Type type, ITraceAddressComparer comparer, params object[] value)
		{
			return m_Tm.m_AllAddress.GetAddressByTypeAndValue(type, comparer, value);
		}

		public List<int> GetAddressIdsByType(System.Type type)
		{
			return m_Tm.m_AllAddress.GetAddressIdsByType(type);
		}

		public List<int> GetAddressIdsByType(System.Type type, bool OnlyModified)
		{
			return m_Tm.m_AllAddress.GetAddressIdsByType(type, OnlyModified);
		}
		
		private TraceAddress GetAddressById(int id)
		{
			return m_Tm.m_AllAddress.GetAddressById(id);
		}

		public static string GetName(TraceAnalyzer Analyzer)
		{
			if (Analyzer == null)
			{
				return null;
			}
			// The name is the last dot-separated part of ToString(). With the default ToString,
			// "Wrapper.MyAnalyzer" gives "MyAnalyzer"; overriding ToString changes the config file
			// name.
			string[] Parts = Analyzer.ToString().Split(new char[]{'.'});
			if (Parts.Length <= 0)
			{
				return null;
			}
			else
			{
				return Parts[Parts.Length - 1];
			}
		}
		#endregion

		#region Internal_class
		internal class DbTableDef
		{
			public string m_Table;
			public string m_Columns;

			public DbTableDef(string t, string c)
			{
				m_Table = t;
				m_Columns = c;
			}
		}
		#endregion
	}
}
