using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Xml;
using System.Windows.Forms;
using TracePrintGenerated;

namespace Wrapper
{
    /// <summary>
    /// Type of result to handle
    /// </summary>
    public enum EDbEvent
    {
        None,       // invalid
        Scheme,	    // a state change notification
        Command,    // a command notification
		NotifyInsert,	// an insert fragment notification
		NotifyDelete,   // a delete fragment notification
		NotifyUpdate,   // an update fragment notification 
		SyncIndRecords, // a record fragment indication 
		SyncIndKeys,    // a new record key fragment indication 
		SyncIndRowKeys, // a new record rowkey fragment indication
		SyncNotifyInsert, // an insert sync notification
		SyncNotifyDelete, // a delete sync notification
		SyncNotifyUpdate,  // an update sync notification
		SyncCommit
    }

    public enum EDbLoadState
    {
        None,           // invalid state not used
        Volatile,       // no database table allowed, user defined data
        Partial,        // A subset of the database with old data that can be loaded with add new selection
        Some,           // a subset of the table, only one correct data can be present at one time
        External,       // complete table already available from wherever, but not possible to change in server
        All            // complete table will be loaded and provided
    }

    // Sync initiation
    public enum EDbSyncType
    {
        Backup,             // From server to one additional client
        Restore,	        // From client to all connected clients
		RestoreAndHoldOn,	// From client to all connected clients, but
						    // no Commit/Cancel is automatically sent of a Get, only the Restore.
						    // A Commit or Cancel message need to be
						    // received on the specified tran identity for the operation to be sent
						    // or cancelled respectivley
        GetChanges,         // From the server to local database from client	
        PutChanges,	        // From this client to the server	
    }

    /// <summary>
    /// All values are negative and distinct. New ones must keep both properties.
    /// </summary>
    public static class DbConst
    {
        public const int Save = -1;
        public const int Insert = -2;
        public const int SecureKey = -3;
        public const int BackupBegin = -4;
        public const int BackupEnd = -5;
        public const int RestoreBegin = -6;
        public const int RestoreReq = -7;
        public const int RestoreCommit = -8;
        public const int RestoreInd = -9;
        public const int RestoreEnd = -10;
        public const int GetTranState = -11;
        public const int GetBegin = -12;
        public const int GetEnd = -13;
        public const int PutBegin = -14;
        public const int PutReq = -15;
        public const int PutLockTran = -16;
        public const int PutCommit = -17;
        public const int PutInd = -18;
        public const int PutEnd = -19;
        public const int AutoUpdate = -20;
    }

    /// <summary>
    /// The field order, types and Pack = 4 define the memory layout used by interop marshalling, so
    /// fields must not be reordered or retyped. Boolean marshals as a 4-byte value by default.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct DbResult
    {
        public Int32 Event;
		public Int32 Ref;
		public Int32 UserRef;
		public Boolean LocalDb;
        public Int32 CommonInt;
        public IntPtr pBytes;
        public Int32 BytesCount;
        public Int32 Tran;
        public string pError;
        public Int32 LastLogNr;
        public Int32 LastPage;
        public Int32 NumPages;
        public IntPtr pGuid;
        public IntPtr pTables;
        public IntPtr pColumns;
        public IntPtr pRelations;
        public IntPtr pRelParItems;
        public IntPtr pRelParNames;
        public IntPtr pEnums;
        public IntPtr pEnumsNames;
        public IntPtr pBitFields;
        public IntPtr pBitFieldsNames;
    }

    /// <summary>
    /// Index -1 marks a fixed condition: column RefIndex must equal Value (see CreateDataSet).
    /// </summary>
    public struct DbRelSelect
    {
        public int Index;
        public int RefIndex;
        public object Value;
    }

    /// <summary>
    /// The default Value that a soft relation places into column Index.
    /// </summary>
    public struct DbRelSet
    {
        public int Index;
        public object Value;
    }

    public enum DbMode
    {
        Login,
        Online,
        Offline,
        OfflineConnected,
        OfflineTrace
    }

    public enum DbDataSetType
    {
        Online,
        Stored,
        Act,
        ActConnected,
        Changes
    }

    public enum DbSaveState
    {
        BeginTran,
        EndTran,
        WaitCommands,
        Send,
        Finished
    }

    public enum DbSaveAction
    {
        Delete,
        Update,
        Insert
    }

    internal enum DbNeededParState
    {
        None,
        Inaccessible,
        Loading,
        Loaded
    }

    /// <summary>
    /// All is 0x3F and covers Trace through Audio only. Sp and Scanner must be OR-ed in separately.
    /// </summary>
    [Flags]
    public enum WrapperComponent
    {
        None = 0,
        Trace = 0x01,
        Db = 0x02,
        Cdri = 0x04,
	    Xml = 0x08,
        Stat = 0x10,
        Audio = 0x20,
        Sp = 0x40,
        Scanner = 0x80,
        All = 0x3F,
        /// <summary>
        /// These aliases share values with other members, so ToString may print either name. The
        /// ones equal to None enable nothing.
        /// </summary>
        WRP_DB_CLIENT = Db,
        WRP_DB_APPMODEPROXY = Db,
        WRP_DB_LOCAL_DATABASE = Db,
        WRP_TRACKER = Trace,
        WRP_DEBUG_OUTPUT = None,
        WRP_AUTHORIZATION = None
    }

    public enum DbDirType
    {
        CVSRoot,
        Exe,
        User
    }

	public enum DbConState
	{
		Idle,
		SubscribeRows,
		SubscribeColumns,
		AddRowsAll,
		AddRowsSome,
		ReplaceRowsAll,
		ReplaceRowsSome,
		AddColumns,
		ReplaceColumns,
		NotifyDelete,
		NotifyModify,
		ReadPk
	}

    public enum DbCmdType
    {
		ReadRows,
		ReadColumns,
        ReadPk,
        NotifyDelete,
        NotifyModify
    }

    public enum DbSyncType
    {
        Restore,
        Backup,
        Changes,
        Canceled
    }

    public enum DbChooseSyncTypeChanges
    {
        None,
        Changes,
        DiscardChanges
    }

    public enum DbSchemeDiff
    {
        Incompatible,
        Convertible,
        ConvertibleAll,
        Same
    }

    public enum DbYesNoFormImage
    {
        None,
        Error
    }

    public enum SetDataEventType
    {
        Changed,
        Inserted,
        Deleted,
        Rollback
    }

    public enum WrapperInfoEvent
    {
        InitDone,
        ModeChanged,
        ActivateDebugOutput,
        DeactivateDebugOutput,
		RightsChanged
    }

    public delegate void WrapperBoolDel(bool flag);

    public delegate void WrapperDataRowDel(System.Data.DataRow row);

    public delegate void WrapperDecimalDel(decimal val);

    /// <summary>
    /// Set by DbPrimaryKey.Create. One means a full key and no time condition. Some means a partial
    /// key or a time condition. All means an empty or unparsable definition.
    /// </summary>
    public enum EDbPkAffect 
    {
        One,
        Some,
        All
    }

	/// <summary>
	/// CreateDataSet keeps Cfg tables always and Nul tables only for Act and ActConnected.
	/// CreateStoredScheme keeps only Cfg tables.
	/// </summary>
	public enum EDbStorageType
	{
		Nul,
		Cfg,
		Aoc
	}

	/// <summary>
	/// \brief How column can be displayed in db query analyzer
	/// </summary>
	public enum EDbExternalColumnFormat
	{
		Invalid,
		Default,
		Unsigned,
		Bool,
		Bin,
		Hex,
		Enum,
		BitField,
		Date,
		Time,
		TimeMsec,
		TimeUsec,
		DateTime,
		DateTimeMSec,
		DateTimeUSec,
		IpAddr,
		MacAddr
	}

	/// <summary>
	/// \brief Table column For Impuls/Idun types corresponding to internal value types.
	/// Object is unique on table, row and column
	/// to database.
	/// </summary>
	public enum EDbExternalColumnType
	{
		Invalid,
		Integer,
		Real,
		Char,
		Uuid,
		DateTime,
		TimeStamp,
		PChar,
		Image
    }


    public enum DbState
    {
        NotConnected,
        Connected,
        Info,
        SecureKey,
        Scheme,
        BackupBegin,
        BackupInd,
        BackupEnd,
        RestoreBegin,
        RestoreReq,
        RestoreCommit,
        RestoreInd,
        RestoreEnd,
        GetTranState,
        GetBegin,
        GetInd,
        GetEnd,
        PutBegin,
        PutReq,
        PutNul,
        PutLockTran,
        PutCommit,
        PutEnd
    }
}
