// Stand-in for the native database interface of the device (DbExternal of the native library, not in
// the repository). The device's database and the local "loc_" database are read from
// stubs/data/database.xml: tables with their columns (keys, types, sizes; offsets packed in the declared
// order), enums, bit fields, relations and rows. Rows are kept as fixed-layout records and changed for
// real; each request is answered through the WrapperExternal event queue; a transaction's inserts,
// updates and deletes are applied together at its end, then subscribers are notified. Synchronisation with
// a stored database file (backup, restore, get/put changes) works on pages, one per table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace Wrapper
{
    public struct DbExternalTable { public int Id; public string Name; public bool ReadOnly, Volatile; public int RecordSize; public EDbStorageType Storage; }
    public struct DbExternalColumn
    {
        public int TableId; public string Name; public int Order, Offset, Size; public EDbExternalColumnType Type;
        public EDbExternalColumnFormat Format; public int FormatParam; public bool Secured, PrimaryKey, TimeCond, AutoFill;
        public int DefaultInt; public string DefaultString; public int Group;
    }
    public struct DbExternalRelation { public int TableId, Offset, ParamOffset, TableValues; public bool Soft; }
    public struct DbExternalRelParItem { public uint ValuesId; public int ReferencedTableId, ParamValue; public bool Soft; }
    public struct DbExternalEnum { public uint Id; public string Name; public int Value; }
    public struct DbExternalEBName { public uint Id; public string Name; }
    public struct DbExternalBitField { public uint Id; public string Name; public int Lsb, NumBits; public uint Enum; }

    public static class DbExternal
    {
        public static EDbEvent m_Event;
        public static int m_Ref, m_UserRef, m_Tran, m_CommonInt, m_LastLogNr, m_LastPage, m_NumPages;
        public static bool m_LocalDb;
        public static List<byte[]> m_Bytes;
        public static string m_Error;
        public static Guid m_Guid;

        public static DbExternalTable[] m_Tables;
        public static DbExternalColumn[] m_Columns;
        public static DbExternalRelation[] m_Relations;
        public static DbExternalRelParItem[] m_RelParItems = new DbExternalRelParItem[0];
        public static DbExternalEnum[] m_Enums;
        public static DbExternalEBName[] m_EnumsNames;
        public static DbExternalBitField[] m_BitFields;
        public static DbExternalEBName[] m_BitFieldsNames;

        /// <summary>One database of the device (remote or local): scheme and rows.</summary>
        internal class Db
        {
            public XmlElement m_Def;
            public Dictionary<int, Table> m_Tables = new Dictionary<int, Table>();
            public HashSet<int> m_Subscribed = new HashSet<int>();
            public int m_LogNr;
        }

        internal class Table
        {
            public DbExternalTable m_Def;
            public List<DbExternalColumn> m_Columns = new List<DbExternalColumn>();
            public List<byte[]> m_Rows = new List<byte[]>();
            public int m_PkOffset, m_PkSize;
            public long m_NextPk;

            public byte[] Key(byte[] rec) { return rec.Skip(m_PkOffset).Take(m_PkSize).ToArray(); }
            public int Find(byte[] key, int count)
            {
                return m_Rows.FindIndex(r => KeyEquals(r, key, count));
            }
            public bool KeyEquals(byte[] rec, byte[] key, int count)
            {
                foreach (DbExternalColumn c in m_Columns.Where(c => c.PrimaryKey).Take(count))
                    for (int i = 0; i < c.Size; i++)
                        if (rec[c.Offset + i] != key[c.Offset - m_PkOffset + i]) return false;
                return true;
            }
        }

        class Op { public Table m_Table; public char m_Kind; public byte[] m_Key; public int[] m_Orders; public byte[] m_Rec; }

        static Db m_Remote, m_Local;
        static int m_LastRef, m_LastTran;
        static Dictionary<int, List<Op>> m_Trans = new Dictionary<int, List<Op>>();
        static Guid m_DbGuid;
        static DbSecuredColumn m_SecColumn;

        public static void Init()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(Path.GetDirectoryName(typeof(DbExternal).Assembly.Location), "stubs", "database.xml"));
            m_DbGuid = new Guid(doc.DocumentElement.GetAttribute("Guid"));
            m_Remote = Load((XmlElement)doc.DocumentElement.SelectSingleNode("Remote"));
            m_Local = Load((XmlElement)doc.DocumentElement.SelectSingleNode("Local"));
            m_Remote.m_LogNr = int.Parse(doc.DocumentElement.GetAttribute("LogNr"));
        }

        static Db Load(XmlElement def)
        {
            Db db = new Db();
            db.m_Def = def;
            foreach (XmlElement te in def.SelectNodes("Table"))
            {
                Table t = new Table();
                t.m_Def.Id = int.Parse(te.GetAttribute("Id"));
                t.m_Def.Name = te.GetAttribute("Name");
                t.m_Def.ReadOnly = te.GetAttribute("ReadOnly") == "true";
                t.m_Def.Volatile = te.GetAttribute("Volatile") == "true";
                t.m_Def.Storage = EDbStorageType.Cfg;
                int offset = 0;
                foreach (XmlElement ce in te.SelectNodes("Column"))
                {
                    DbExternalColumn c = new DbExternalColumn();
                    c.TableId = t.m_Def.Id;
                    c.Name = ce.GetAttribute("Name");
                    c.Order = t.m_Columns.Count + 1;
                    c.Offset = offset;
                    c.Size = int.Parse(ce.GetAttribute("Size"));
                    c.Type = (EDbExternalColumnType)Enum.Parse(typeof(EDbExternalColumnType), ce.GetAttribute("Type"));
                    c.Format = ce.HasAttribute("Format") ? (EDbExternalColumnFormat)Enum.Parse(typeof(EDbExternalColumnFormat), ce.GetAttribute("Format")) : EDbExternalColumnFormat.Default;
                    c.FormatParam = ce.HasAttribute("FormatParam") ? int.Parse(ce.GetAttribute("FormatParam")) : 0;
                    c.PrimaryKey = ce.GetAttribute("PrimaryKey") == "true";
                    c.AutoFill = ce.GetAttribute("AutoFill") == "true";
                    c.DefaultString = ce.GetAttribute("Default");
                    int.TryParse(c.DefaultString, out c.DefaultInt);
                    if (c.PrimaryKey && t.m_PkSize == 0) t.m_PkOffset = offset;
                    if (c.PrimaryKey) t.m_PkSize = offset + c.Size - t.m_PkOffset;
                    offset += c.Size;
                    t.m_Columns.Add(c);
                }
                t.m_Def.RecordSize = offset;
                foreach (XmlElement re in te.SelectNodes("Row"))
                {
                    byte[] rec = new byte[offset];
                    foreach (DbExternalColumn c in t.m_Columns)
                        WriteValue(rec, c, re.HasAttribute(c.Name) ? re.GetAttribute(c.Name) : c.DefaultString);
                    t.m_Rows.Add(rec);
                }
                db.m_Tables.Add(t.m_Def.Id, t);
            }
            return db;
        }

        static void WriteValue(byte[] rec, DbExternalColumn c, string s)
        {
            byte[] b;
            switch (c.Type)
            {
                case EDbExternalColumnType.Char: b = Encoding.UTF8.GetBytes(s ?? ""); break;
                case EDbExternalColumnType.Uuid: b = (s == "" ? Guid.Empty : new Guid(s)).ToByteArray(); break;
                case EDbExternalColumnType.TimeStamp: b = BitConverter.GetBytes(s == "" ? 0 : DateTime.Parse(s).ToFileTimeUtc()); break;
                default: b = BitConverter.GetBytes(s == "" ? 0L : long.Parse(s)); break;
            }
            Array.Copy(b, 0, rec, c.Offset, Math.Min(b.Length, c.Type == EDbExternalColumnType.Char ? c.Size - 1 : c.Size));
        }

        // --- scheme -----------------------------------------------------------------------------------

        static void SetScheme(Db db)
        {
            m_Tables = db.m_Tables.Values.Select(t => t.m_Def).ToArray();
            m_Columns = db.m_Tables.Values.SelectMany(t => t.m_Columns).ToArray();
            List<DbExternalRelation> rels = new List<DbExternalRelation>();
            foreach (XmlElement re in db.m_Def.SelectNodes("Relation"))
            {
                Table t = db.m_Tables[int.Parse(re.GetAttribute("Table"))];
                DbExternalRelation r = new DbExternalRelation();
                r.TableId = t.m_Def.Id;
                r.Offset = t.m_Columns.First(c => c.Name == re.GetAttribute("Column")).Offset;
                r.ParamOffset = -1;
                r.TableValues = int.Parse(re.GetAttribute("Values"));
                r.Soft = re.GetAttribute("Soft") == "true";
                rels.Add(r);
            }
            m_Relations = rels.ToArray();
            List<DbExternalEnum> enums = new List<DbExternalEnum>();
            List<DbExternalBitField> bfs = new List<DbExternalBitField>();
            foreach (XmlElement ie in db.m_Def.SelectNodes("Enum/Item"))
                enums.Add(new DbExternalEnum { Id = Id(ie), Name = ie.GetAttribute("Name"), Value = int.Parse(ie.GetAttribute("Value")) });
            foreach (XmlElement ie in db.m_Def.SelectNodes("BitField/Item"))
                bfs.Add(new DbExternalBitField { Id = Id(ie), Name = ie.GetAttribute("Name"), Lsb = int.Parse(ie.GetAttribute("Lsb")),
                    NumBits = int.Parse(ie.GetAttribute("NumBits")), Enum = ie.HasAttribute("Enum") ? uint.Parse(ie.GetAttribute("Enum")) : 0 });
            m_Enums = enums.ToArray();
            m_BitFields = bfs.ToArray();
            m_EnumsNames = Names(db, "Enum");
            m_BitFieldsNames = Names(db, "BitField");
        }

        static uint Id(XmlElement item) { return uint.Parse(((XmlElement)item.ParentNode).GetAttribute("Id")); }

        static DbExternalEBName[] Names(Db db, string kind)
        {
            return db.m_Def.SelectNodes(kind).Cast<XmlElement>().Select(e => new DbExternalEBName { Id = uint.Parse(e.GetAttribute("Id")), Name = e.GetAttribute("Name") }).ToArray();
        }

        public static bool ReadLocalScheme(bool local_db)
        {
            SetScheme(local_db ? m_Local : m_Remote);
            return true;
        }

        public static void ReadRemoteScheme()
        {
            Answer(EDbEvent.Scheme, false, 0, 0, null, null, () => SetScheme(m_Remote));
        }

        // --- events -----------------------------------------------------------------------------------

        static int Answer(EDbEvent ev, bool local, int uref, int tran, List<byte[]> bytes, string error, Action before = null, int pages = 0, int common = 0)
        {
            int r = ++m_LastRef;
            int lognr = m_Remote.m_LogNr;
            WrapperExternal.Post(() =>
            {
                if (before != null) before();
                m_Event = ev; m_Ref = r; m_UserRef = uref; m_LocalDb = local; m_Tran = tran; m_Bytes = bytes; m_Error = error;
                m_CommonInt = common; m_LastPage = 0; m_NumPages = pages; m_LastLogNr = lognr; m_Guid = m_DbGuid;
            });
            return r;
        }

        static Table GetTable(bool local, int table)
        {
            Table t;
            (local ? m_Local : m_Remote).m_Tables.TryGetValue(table, out t);
            return t;
        }

        public static int SecGetActKey(bool local, int uref)
        {
            return Answer(EDbEvent.Command, local, uref, 0, null, null);
        }

        public static int GetDbInfo(int uref)
        {
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(m_Remote.m_Def.OuterXml.Length + string.Join(";", m_Remote.m_Tables.Values.SelectMany(t => t.m_Columns).Select(c => c.TableId + c.Name + c.Type + c.Size + c.Format + c.PrimaryKey))));
            return Answer(EDbEvent.Command, false, uref, 0, new List<byte[]> { hash }, null);
        }

        public static int Subscribe(bool local, int uref, int table)
        {
            if (GetTable(local, table) == null) return Answer(EDbEvent.Command, local, uref, 0, null, "NO_SUCH_TABLE");
            (local ? m_Local : m_Remote).m_Subscribed.Add(table);
            return Answer(EDbEvent.Command, local, uref, 0, null, null);
        }

        public static int SelectAll(bool local, int uref, int table, int[] orders)
        {
            Table t = GetTable(local, table);
            if (t == null) return Answer(EDbEvent.Command, local, uref, 0, null, "NO_SUCH_TABLE");
            return Answer(EDbEvent.Command, local, uref, 0, t.m_Rows.Select(r => orders == null ? (byte[])r.Clone() : Mapped(t, r, orders)).ToList(), null);
        }

        public static int SelectKey(bool local, int uref, int table, byte[] key)
        {
            Table t = GetTable(local, table);
            if (t == null) return Answer(EDbEvent.Command, local, uref, 0, null, "NO_SUCH_TABLE");
            int i = t.Find(key, int.MaxValue);
            if (i < 0) return Answer(EDbEvent.Command, local, uref, 0, null, "NO_SUCH_KEY");
            return Answer(EDbEvent.Command, local, uref, 0, new List<byte[]> { (byte[])t.m_Rows[i].Clone() }, null);
        }

        public static int SelectKeys(bool local, int uref, int table, byte[] keys, int count)
        {
            Table t = GetTable(local, table);
            if (t == null) return Answer(EDbEvent.Command, local, uref, 0, null, "NO_SUCH_TABLE");
            return Answer(EDbEvent.Command, local, uref, 0, t.m_Rows.Where(r => t.KeyEquals(r, keys, count)).Select(r => (byte[])r.Clone()).ToList(), null);
        }

        public static int ReadPk(bool local, int uref, int table, int count)
        {
            Table t = GetTable(local, table);
            if (t == null) return Answer(EDbEvent.Command, local, uref, 0, null, "NO_SUCH_TABLE");
            DbExternalColumn c = t.m_Columns.Last(col => col.PrimaryKey);
            long max = t.m_Rows.Select(r => ReadInt(r, c.Offset, c.Size)).DefaultIfEmpty(0).Max();
            long pk = Math.Max(t.m_NextPk, max + 1);
            t.m_NextPk = pk + count;
            return Answer(EDbEvent.Command, local, uref, 0, new List<byte[]> { BitConverter.GetBytes(pk).Take(c.Size).ToArray() }, null);
        }

        static long ReadInt(byte[] rec, int offset, int size)
        {
            byte[] b = new byte[8];
            Array.Copy(rec, offset, b, 0, size);
            return BitConverter.ToInt64(b, 0);
        }

        // mapped record: the ordered columns one after another, texts NUL-terminated
        static byte[] Mapped(Table t, byte[] rec, int[] orders)
        {
            MemoryStream ms = new MemoryStream();
            foreach (int o in orders)
            {
                DbExternalColumn c = t.m_Columns.First(col => col.Order == o);
                int len = c.Size;
                if (c.Type == EDbExternalColumnType.Char)
                    len = Array.IndexOf(rec, (byte)0, c.Offset, c.Size) - c.Offset + 1;
                ms.Write(rec, c.Offset, len);
            }
            return ms.ToArray();
        }

        static void ApplyMapped(Table t, byte[] rec, int[] orders, byte[] data)
        {
            int pos = 0;
            foreach (int o in orders)
            {
                DbExternalColumn c = t.m_Columns.First(col => col.Order == o);
                int len = c.Size;
                if (c.Type == EDbExternalColumnType.Char)
                {
                    len = Array.IndexOf(data, (byte)0, pos) - pos + 1;
                    Array.Clear(rec, c.Offset, c.Size);
                }
                Array.Copy(data, pos, rec, c.Offset, Math.Min(len, c.Size));
                pos += len;
            }
        }

        // --- transactions -----------------------------------------------------------------------------

        public static int BeginTran(bool local, int uref)
        {
            int tran = ++m_LastTran;
            m_Trans.Add(tran, new List<Op>());
            return Answer(EDbEvent.Command, local, uref, tran, null, null);
        }

        static int Request(bool local, int uref, int tran, int table, Op op)
        {
            op.m_Table = GetTable(local, table);
            if (op.m_Table == null) return Answer(EDbEvent.Command, local, uref, tran, null, "NO_SUCH_TABLE");
            if (op.m_Table.m_Def.ReadOnly) return Answer(EDbEvent.Command, local, uref, tran, null, "READ_ONLY");
            if (tran == -1)
            {
                string error = Apply(local, new List<Op> { op });
                return Answer(EDbEvent.Command, local, uref, tran, null, error);
            }
            if (!m_Trans.ContainsKey(tran)) return Answer(EDbEvent.Command, local, uref, tran, null, "NO_SUCH_TRAN");
            m_Trans[tran].Add(op);
            return Answer(EDbEvent.Command, local, uref, tran, null, null);
        }

        public static int Insert(bool local, int uref, int tran, int table, byte[] rec)
        {
            return Request(local, uref, tran, table, new Op { m_Kind = 'I', m_Rec = rec });
        }

        public static int Delete(bool local, int uref, int tran, int table, int tc, byte[] key)
        {
            return Request(local, uref, tran, table, new Op { m_Kind = 'D', m_Key = key });
        }

        public static int Update(bool local, int uref, int tran, int table, int tc, byte[] key, int[] orders, byte[] rec)
        {
            return Request(local, uref, tran, table, new Op { m_Kind = 'U', m_Key = key, m_Orders = orders, m_Rec = rec });
        }

        public static int EndTran(bool local, int uref, int tran, bool cancel)
        {
            List<Op> ops;
            if (!m_Trans.TryGetValue(tran, out ops)) return Answer(EDbEvent.Command, local, uref, tran, null, "NO_SUCH_TRAN");
            m_Trans.Remove(tran);
            return Answer(EDbEvent.Command, local, uref, tran, null, cancel ? null : Apply(local, ops));
        }

        // applies all operations or none; notifies the subscribers of the changed tables
        static string Apply(bool local, List<Op> ops)
        {
            Dictionary<Table, List<byte[]>> backup = ops.Select(op => op.m_Table).Distinct().ToDictionary(t => t, t => t.m_Rows.Select(r => (byte[])r.Clone()).ToList());
            foreach (Op op in ops)
            {
                Table t = op.m_Table;
                int i = t.Find(op.m_Kind == 'I' ? t.Key(op.m_Rec) : op.m_Key, int.MaxValue);
                string error = op.m_Kind == 'I' ? (i >= 0 ? "DUPLICATE_KEY" : null) : (i < 0 ? "NO_SUCH_KEY" : null);
                if (error != null)
                {
                    foreach (var b in backup) b.Key.m_Rows = b.Value;
                    return error;
                }
                if (op.m_Kind == 'I')
                    t.m_Rows.Add((byte[])op.m_Rec.Clone());
                else if (op.m_Kind == 'D')
                    op.m_Rec = t.m_Rows[i];
                else
                {
                    ApplyMapped(t, t.m_Rows[i], op.m_Orders, op.m_Rec);
                    op.m_Rec = t.m_Rows[i];
                }
                if (op.m_Kind == 'D')
                    t.m_Rows.RemoveAt(i);
            }
            Db db = local ? m_Local : m_Remote;
            db.m_LogNr++;
            if (!local)
                foreach (Op op in ops)
                    m_PageLogNr[op.m_Table.m_Def.Id] = db.m_LogNr;
            foreach (Op op in ops.Where(o => db.m_Subscribed.Contains(o.m_Table.m_Def.Id)))
            {
                byte[] rec = op.m_Kind == 'U' ? (byte[])op.m_Rec.Clone() : op.m_Rec;
                int id = op.m_Table.m_Def.Id;
                EDbEvent ev = op.m_Kind == 'I' ? EDbEvent.NotifyInsert : op.m_Kind == 'D' ? EDbEvent.NotifyDelete : EDbEvent.NotifyUpdate;
                WrapperExternal.Post(() =>
                {
                    m_Event = ev; m_Ref = id; m_UserRef = 0; m_LocalDb = local; m_Bytes = new List<byte[]> { rec }; m_Error = null;
                    m_CommonInt = 0; m_LastPage = 0; m_LastLogNr = db.m_LogNr;
                });
            }
            return null;
        }

        // --- synchronisation with a stored database file -----------------------------------------------
        // A page of the device's storage is one table (page number = table id); a page's log number is that
        // of its last change. Backup and GetChanges send whole pages; Restore replaces the tables and sends
        // back the keys of each page; PutChanges applies the sent changes like a transaction.

        class Sync { public EDbSyncType m_Type; public List<Op> m_Ops = new List<Op>(); public Dictionary<int, List<byte[]>> m_Records = new Dictionary<int, List<byte[]>>(); }

        static Dictionary<int, Sync> m_Syncs = new Dictionary<int, Sync>();
        static HashSet<int> m_Committed = new HashSet<int>();
        static Dictionary<int, int> m_PageLogNr = new Dictionary<int, int>();
        static int m_ReqTran, m_ReqTable;

        static int SyncAnswer(int uref, int tran, string error, int pages = 0, int common = 0)
        {
            return Answer(EDbEvent.Command, false, uref, tran, null, error, null, pages, common);
        }

        // posts the pages one by one as the events of the synchronisation
        static int SendPages(int uref, int tran, EDbEvent ev, IEnumerable<Table> tables)
        {
            List<Table> pages = tables.ToList();
            int r = SyncAnswer(uref, tran, null, pages.Count);
            foreach (Table t in pages)
            {
                List<byte[]> bytes = t.m_Rows.Select(rec => ev == EDbEvent.SyncIndKeys ? t.Key(rec) : (byte[])rec.Clone()).ToList();
                int id = t.m_Def.Id;
                WrapperExternal.Post(() =>
                {
                    m_Event = ev; m_Ref = id; m_UserRef = 0; m_LocalDb = false; m_Tran = tran; m_Bytes = bytes; m_Error = null;
                    m_LastPage = id; m_LastLogNr = m_Remote.m_LogNr; m_Guid = m_DbGuid;
                });
            }
            return r;
        }

        public static int SyncBegin(int uref, EDbSyncType type, bool wait, byte[] guid, int logNr)
        {
            int tran = ++m_LastTran;
            m_Syncs.Add(tran, new Sync { m_Type = type });
            if ((type == EDbSyncType.GetChanges || type == EDbSyncType.PutChanges) && new Guid(guid) != m_DbGuid)
                return SyncAnswer(uref, tran, "DATABASE_NOT_EQUAL");
            if (type == EDbSyncType.Backup)
                return SendPages(uref, tran, EDbEvent.SyncIndRecords, m_Remote.m_Tables.Values);
            if (type == EDbSyncType.GetChanges)
                return SendPages(uref, tran, EDbEvent.SyncIndRecords, m_Remote.m_Tables.Values.Where(t => m_PageLogNr.ContainsKey(t.m_Def.Id) && m_PageLogNr[t.m_Def.Id] > logNr));
            return SyncAnswer(uref, tran, null);
        }

        public static void SyncDataReqInit(int tran, int table) { m_ReqTran = tran; m_ReqTable = table; }

        static Sync ReqSync() { Sync s; m_Syncs.TryGetValue(m_ReqTran, out s); return s; }

        public static void SyncDataReqAddRec(byte[] rec)
        {
            Sync s = ReqSync();
            if (!s.m_Records.ContainsKey(m_ReqTable)) s.m_Records.Add(m_ReqTable, new List<byte[]>());
            s.m_Records[m_ReqTable].Add(rec);
        }

        public static void SyncDataReqAddInsert(byte[] rec) { ReqSync().m_Ops.Add(new Op { m_Table = GetTable(false, m_ReqTable), m_Kind = 'I', m_Rec = rec }); }
        public static void SyncDataReqAddDelete(byte[] pk, int tc) { ReqSync().m_Ops.Add(new Op { m_Table = GetTable(false, m_ReqTable), m_Kind = 'D', m_Key = pk }); }
        public static void SyncDataReqAddUpdate(int tc, byte[] pk, int[] orders, byte[] rec) { ReqSync().m_Ops.Add(new Op { m_Table = GetTable(false, m_ReqTable), m_Kind = 'U', m_Key = pk, m_Orders = orders, m_Rec = rec }); }

        public static int SyncDataReqSend(int uref)
        {
            Sync s = ReqSync();
            if (s == null) return SyncAnswer(uref, m_ReqTran, "NO_SUCH_TRAN");
            if (GetTable(false, m_ReqTable) == null) return SyncAnswer(uref, m_ReqTran, "NO_SUCH_TABLE");
            return SyncAnswer(uref, m_ReqTran, s.m_Ops.Any(op => op.m_Table.m_Def.ReadOnly) ? "READ_ONLY" : null);
        }

        public static void SyncDataResp(int tran) { }

        public static int SyncLock(int uref, int tran) { return SyncAnswer(uref, tran, m_Syncs.ContainsKey(tran) ? null : "NO_SUCH_TRAN"); }

        public static int SyncTranState(int uref, int tran) { return SyncAnswer(uref, tran, null, 0, m_Committed.Contains(tran) ? 1 : 0); }

        public static int SyncCommit(int uref, int tran, bool put_changes)
        {
            Sync s;
            if (!m_Syncs.TryGetValue(tran, out s)) return SyncAnswer(uref, tran, "NO_SUCH_TRAN");
            if (s.m_Type == EDbSyncType.PutChanges)
            {
                string error = s.m_Ops.Count == 0 ? null : Apply(false, s.m_Ops);
                if (error == null) m_Committed.Add(tran);
                return SyncAnswer(uref, tran, error);
            }
            foreach (Table t in m_Remote.m_Tables.Values.Where(t => !t.m_Def.ReadOnly))
            {
                List<byte[]> recs;
                t.m_Rows = s.m_Records.TryGetValue(t.m_Def.Id, out recs) ? recs.Select(r => (byte[])r.Clone()).ToList() : new List<byte[]>();
                m_PageLogNr[t.m_Def.Id] = ++m_Remote.m_LogNr;
            }
            m_Committed.Add(tran);
            return SendPages(uref, tran, EDbEvent.SyncIndKeys, m_Remote.m_Tables.Values.Where(t => !t.m_Def.ReadOnly && t.m_Rows.Count > 0));
        }

        public static int SyncEnd(int uref, int tran)
        {
            m_Syncs.Remove(tran);
            return SyncAnswer(uref, tran, null);
        }

        // --- secured columns: header R(4), UseSharedKey(1), value length(4), hash length(4); then value, hash

        public static int SecColumnParseHeader(byte[] header)
        {
            m_SecColumn = new DbSecuredColumn(false);
            m_SecColumn.R = BitConverter.ToUInt32(header, 0);
            m_SecColumn.UseSharedKey = header[4] != 0;
            m_SecColumn.Value = new byte[BitConverter.ToInt32(header, 5)];
            m_SecColumn.Hash = new byte[BitConverter.ToInt32(header, 9)];
            return m_SecColumn.Value.Length + m_SecColumn.Hash.Length;
        }

        public static void SecColumnParseData(byte[] data)
        {
            Array.Copy(data, m_SecColumn.Value, m_SecColumn.Value.Length);
            Array.Copy(data, m_SecColumn.Value.Length, m_SecColumn.Hash, 0, m_SecColumn.Hash.Length);
        }

        public static DbSecuredColumn SecColumnGet(bool is_string)
        {
            m_SecColumn.IsString = is_string;
            return m_SecColumn;
        }

        public static void SecColumnSet(DbSecuredColumn column)
        {
            m_SecColumn = column;
        }

        public static byte[] SecColumnEncode()
        {
            byte[] value = m_SecColumn.Value ?? new byte[0];
            byte[] hash = m_SecColumn.Hash ?? new byte[0];
            return BitConverter.GetBytes(m_SecColumn.R).Concat(new byte[] { (byte)(m_SecColumn.UseSharedKey ? 1 : 0) })
                .Concat(BitConverter.GetBytes(value.Length)).Concat(BitConverter.GetBytes(hash.Length)).Concat(value).Concat(hash).ToArray();
        }

        public static bool SecColumnIsEqual(byte[] value)
        {
            return m_SecColumn.Value != null && m_SecColumn.Value.SequenceEqual(value);
        }
    }
}
