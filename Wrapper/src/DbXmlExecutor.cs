/*
 * Loads XML script definitions (functions, profiles, additions to profiles, and in-memory tables)
 * from files, whole directories or strings into static registries keyed by name. Every item is
 * tagged with a load id, so that a failed or unloaded source can be removed again. Command names
 * are mapped to DbXmlCmd subclasses in the static constructor. Execute looks up a function and
 * runs it as a DbXmlTask, and Fill runs a profile to produce DbXmlProfileItem entries for lists
 * and combo boxes. Tables become DbXmlTable rows with a hidden __load_id column, so rows added by
 * later table_data loads can be deleted per load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Data;

namespace Wrapper
{
    /// <summary>
    /// All state is static and shared by every caller, so a load, an unload or a run anywhere
    /// changes what every later lookup sees.
    /// </summary>
    public static class DbXmlExecutor
    {
        /// <summary>
        /// Holds both functions and profiles under their Name attribute; Add rejects a second
        /// definition of a name whether the existing entry is a function or a profile.
        /// </summary>
        private static Dictionary<string, DbXmlFunction> m_Functions;
        /// <summary>
        /// Maps a command element name to its DbXmlCmd-derived type; RegisterCommand rejects any
        /// other type.
        /// </summary>
        private static Dictionary<string, Type> m_Commands;
        /// <summary>
        /// Next load id to hand out; it starts at 0 and is consumed by every AddFile or AddResource
        /// call, including calls that fail and return -1.
        /// </summary>
        private static int m_ActLoadId;

        public static bool m_OnlyDebugFunc;
        public static bool m_Debug;
        /// <summary>
        /// Width used to build m_TabString in SetDebug.
        /// </summary>
        public static int m_TabSize;
        public static string m_TabString;
        public static bool m_PostponeCleanup;
        /// <summary>
        /// When true, Execute(string, ...) starts the task without calling
        /// WrapperMain.Activate(true) first.
        /// </summary>
        public static bool m_NoControlsHide;
        /// <summary>
        /// Null unless SetDebug was called with optimize set.
        /// </summary>
        public static Dictionary<string, DbXmlOptimizeHint> m_OptimizeHints;

        /// <summary>
        /// Keyed by the Name attribute, not by the "XML(name)" TableName that is given to the
        /// DataTable itself.
        /// </summary>
        private static Dictionary<string, DbXmlTable> m_Tables;

        /// <summary>
        /// Registers the built-in command set; because RegisterCommand uses Dictionary.Add, a later
        /// registration of any of these names throws ArgumentException.
        /// </summary>
        static DbXmlExecutor()
        {
            m_Functions = new Dictionary<string, DbXmlFunction>();
            m_Commands = new Dictionary<string, Type>();
            m_Tables = new Dictionary<string, DbXmlTable>();
            m_PostponeCleanup = false;
            m_NoControlsHide = false;

            RegisterCommand("select",        typeof(DbXmlCmdSelect));
            RegisterCommand("insert",        typeof(DbXmlCmdInsert));
            RegisterCommand("insert_safe",   typeof(DbXmlCmdInsertSafe));
            RegisterCommand("delete",        typeof(DbXmlCmdDelete));
            RegisterCommand("max",           typeof(DbXmlCmdMax));
            RegisterCommand("min",           typeof(DbXmlCmdMin));
            RegisterCommand("xml_select",    typeof(DbXmlCmdXmlSelect));
            RegisterCommand("enum2val",      typeof(DbXmlCmdEnum2Val));
            RegisterCommand("val2enum",      typeof(DbXmlCmdVal2Enum));
            RegisterCommand("exporttables2xml", typeof(DbXmlCmdExportTablesToXml));
            RegisterCommand("table_exists",  typeof(DbXmlCmdTableExists));
            RegisterCommand("xml_insert",    typeof(DbXmlCmdXmlInsert));
            RegisterCommand("xml_delete",    typeof(DbXmlCmdXmlDelete));
            RegisterCommand("copy_row",      typeof(DbXmlCmdCopyRow));
            RegisterCommand("clone_row",     typeof(DbXmlCmdCloneRow));
            RegisterCommand("create_index",  typeof(DbXmlCmdCreateIndex));
            RegisterCommand("reserve_pk",    typeof(DbXmlCmdReservePk));

            RegisterCommand("out",           typeof(DbXmlCmdOutput));
            RegisterCommand("set",           typeof(DbXmlCmdSet));
            RegisterCommand("inc",           typeof(DbXmlCmdInc));
            RegisterCommand("dec",           typeof(DbXmlCmdDec));
            RegisterCommand("add",           typeof(DbXmlCmdAdd));
            RegisterCommand("sub",           typeof(DbXmlCmdSub));
            RegisterCommand("cmpbytes",      typeof(DbXmlCmdCmpBytes));
            RegisterCommand("national",      typeof(DbXmlCmdNational));
            RegisterCommand("replace",       typeof(DbXmlCmdStringReplace));

            RegisterCommand("array_new",     typeof(DbXmlCmdArrayNew));
            RegisterCommand("array_add",     typeof(DbXmlCmdArrayAdd));
            RegisterCommand("array_addrange",typeof(DbXmlCmdArrayAddRange));
            RegisterCommand("array_clear",   typeof(DbXmlCmdArrayClear));
            RegisterCommand("array_get",     typeof(DbXmlCmdArrayGet));

            RegisterCommand("if",            typeof(DbXmlCmdIf));
            RegisterCommand("while",         typeof(DbXmlCmdWhile));
            RegisterCommand("foreach",       typeof(DbXmlCmdForEach));
            RegisterCommand("switch",        typeof(DbXmlCmdSwitch));

            RegisterCommand("error",         typeof(DbXmlCmdError));

            RegisterCommand("dialog",        typeof(DbXmlCmdDialog));
            RegisterCommand("progress_init", typeof(DbXmlProgressInit));
            RegisterCommand("progress",      typeof(DbXmlProgress));
            RegisterCommand("getmode",       typeof(DbXmlCmdGetMode));
            RegisterCommand("question",      typeof(DbXmlCmdQuestion));
        }
        
        /// <summary>
        /// Each call resets the debug settings; with optimize set, it replaces any earlier hint
        /// dictionary with a new empty one, discarding collected hints.
        /// </summary>
        public static void SetDebug(bool debug, bool only_debug_func, int tab_size, bool optimize)
        {
            m_Debug = debug;
            m_OnlyDebugFunc = only_debug_func;
            m_TabSize = tab_size;
            m_TabString = "";
            m_OptimizeHints = null;
            if (optimize)
            {
                m_OptimizeHints = new Dictionary<string, DbXmlOptimizeHint>();
            }
            // Builds the indent string one space at a time, e.g. tab_size 4 gives four spaces and
            // tab_size 0 gives an empty string.
            for (int i = 0; i < tab_size; i++)
            {
                m_TabString += " ";
            }
        }

        /// <summary>
        /// Recursively turns the children of the current element into a DbXmlNode tree and leaves
        /// nav back on that element, so the caller can keep walking siblings. It returns null when
        /// there are no children but an empty list when the only children are comments. Any
        /// non-element, non-comment child, such as text, raises DbXmlExc.
        /// </summary>
        public static List<DbXmlNode> AddNodes(string source, XPathNavigator nav, int load_id)
        {
            if (!nav.HasChildren) return null;

            List<DbXmlNode> list = new List<DbXmlNode>();
            nav.MoveToFirstChild();
            while (true)
            {
                // Comments are skipped; a comment as the last child ends the loop and still
                // reaches the MoveToParent below.
                if (nav.NodeType == XPathNodeType.Comment)
                {
                    if (nav.MoveToNext()) continue;
                    break;
                }
                if (nav.NodeType != XPathNodeType.Element)
                {
                    DbXmlExc.Throw(source, nav, "Unknown node '{0}' of type '{1}'", nav.Name, nav.NodeType);
                }
                DbXmlNode node = new DbXmlNode();
                node.m_Name = nav.Name;
                // The recursive call returns nav to this element, so reading attributes and moving
                // to the next sibling continue from the right place.
                node.m_Nodes = AddNodes(source, nav, load_id);
                node.m_Source = source;
                node.m_LoadId = load_id;
                // Line numbers are recorded only when the navigator exposes IXmlLineInfo;
                // otherwise m_Line keeps its default.
                if (nav is IXmlLineInfo)
                {
                    node.m_Line = (nav as IXmlLineInfo).LineNumber;
                }

                if (nav.HasAttributes)
                {
                    node.m_Attrs = new Dictionary<string, string>();
                    // Well-formed XML cannot repeat an attribute name, so Dictionary.Add cannot
                    // hit a duplicate key here.
                    nav.MoveToFirstAttribute();
                    do
                    {
                        node.m_Attrs.Add(nav.Name, nav.Value);
                    }
                    while (nav.MoveToNextAttribute());
                    // Moves from the last attribute back to the element; MoveToNext would not
                    // reach the next sibling from an attribute.
                    nav.MoveToParent();
                }
                else
                {
                    node.m_Attrs = null;
                }
                
                list.Add(node);
                if (!nav.MoveToNext()) break;
            }
            // Restores nav to the element whose children were read, which the caller relies on.
            nav.MoveToParent();
            return list;
        }

        /// <summary>
        /// Parses XML held in a string and returns its load id, or -1 after logging the error. The
        /// "Resource:'...'" label prefixes error messages so they show where the code came from.
        /// </summary>
        public static int AddResource(string source, string code)
        {
            int load_id = m_ActLoadId++;
            string mind = "Resource:'" + source + "'";
            try
            {
                TextReader tr = new StringReader(code);
                XmlReader reader = XmlReader.Create(tr);
                
                Add(mind, reader, load_id);
            }
            catch (DbXmlExc ex)
            {
                WrapperMain.OutDebug(WrapperOutputType.Error, ex.Message);
                // Items registered before the error still carry this load id, so deleting them
                // leaves no trace of the failed resource.
                DeleteItems(load_id);
                return -1;
            }
            catch (XmlException ex)
            {
                WrapperMain.OutDebug(WrapperOutputType.Error, mind + " " + ex.Message);
                DeleteItems(load_id);
                return -1;
            }
            return load_id;
        }

        /// <summary>
        /// Splits a full path so that the source label shows only the file name, e.g. "C:\x\a.xml"
        /// is loaded from "C:\x" and labelled File:'a.xml'.
        /// </summary>
        public static int AddFile(string filename)
        {
            string dir;
            string name;
            dir = Path.GetDirectoryName(filename);
            name = Path.GetFileName(filename);
            return AddFile(dir, name);
        }

        /// <summary>
        /// Same contract as AddResource: it returns the load id, or -1 after logging and removing
        /// everything this file managed to register. Only DbXmlExc and XmlException are handled
        /// here; other exceptions, such as IO errors from XmlReader.Create, reach the caller.
        /// </summary>
        public static int AddFile(string dir, string filename)
        {
            int load_id = m_ActLoadId++;
            string minds = "File:'" + filename + "'";
            try
            {
                XmlReader reader = XmlReader.Create(Path.Combine(dir, filename));
                Add(minds, reader, load_id);
                reader.Close();
            }
            catch (DbXmlExc ex)
            {
                WrapperMain.OutDebug(WrapperOutputType.Error, ex.Message);
                DeleteItems(load_id);
                return -1;
            }
            catch (XmlException ex)
            {
                WrapperMain.OutDebug(WrapperOutputType.Error, minds + " " + ex.Message);
                DeleteItems(load_id);
                return -1;
            }
            return load_id;
        }

        /// <summary>
        /// Removes everything tagged with load_id: whole functions, profiles and tables it defined;
        /// profile nodes it appended through profile_items to profiles from other loads; and rows
        /// it added through table_data to tables from other loads.
        /// </summary>
        public static void DeleteItems(int load_id)
        {
            List<string> to_del = new List<string>();
            List<DbXmlNode> node_del = new List<DbXmlNode>();

            // Keys are collected and removed afterwards because changing a Dictionary while
            // enumerating it throws InvalidOperationException.
            foreach (KeyValuePair<string,DbXmlFunction> inst in m_Functions)
            {
                if (inst.Value.m_LoadId == load_id) to_del.Add(inst.Key);
                else if (inst.Value.m_Profile)
                {
                    node_del.Clear();
                    foreach (DbXmlNode node in inst.Value.m_Nodes)
                    {
                        if (node.m_LoadId == load_id) node_del.Add(node);
                    }
                    foreach (DbXmlNode node in node_del)
                    {
                        inst.Value.m_Nodes.Remove(node);
                    }
                }
            }
            foreach(string name in to_del)
            {
                m_Functions.Remove(name);
            }

            // Reuses the key list for the table pass.
            to_del.Clear();
            foreach (KeyValuePair<string, DbXmlTable> inst in m_Tables)
            {
                if (inst.Value.m_LoadId == load_id) to_del.Add(inst.Key);
                else RemoveRecords(inst.Value, load_id);
            }
            foreach (string name in to_del)
            {
                m_Tables.Remove(name);
            }
        }

        /// <summary>
        /// Loads every *.xml file in a directory chosen by dir_type, each under its own load id. A
        /// missing directory or an unknown dir_type does nothing, and a file that fails is logged
        /// by AddFile without stopping the rest. A profile_items or table_data element that refers
        /// to a profile or table defined in another file in the same directory loads only if that
        /// file was loaded earlier.
        /// </summary>
        public static void AddDir(DbDirType dir_type, string dir_name)
        {
            string path;
            switch (dir_type)
            {
                case DbDirType.User:
                    // The user location comes from app storage, and dir_name is ignored.
                    path = WrapperMain.m_AppStorage.GetConfigFilePath("Xml");
                    break;
                case DbDirType.Exe:
                    path = dir_name;
                    break;
                case DbDirType.CVSRoot:
                    // Six levels above the current directory, e.g. dir_name "xml" gives
                    // ../../../../../../xml.
                    path = Path.Combine("..", "..", "..", "..", "..", "..", dir_name);
                    break;
                default: return;
            }

            DirectoryInfo info = new DirectoryInfo(path);
            if (!info.Exists)
            {
                return;
            }

            FileInfo[] infos = info.GetFiles("*.xml");
            foreach (FileInfo file in infos)
            {
                AddFile(file.Directory.ToString(), file.Name);
            }
        }

        /// <summary>
        /// Throws SystemException for a type not derived from DbXmlCmd, and ArgumentException from
        /// Dictionary.Add for a name already registered.
        /// </summary>
        public static void RegisterCommand(string name,Type type)
        {
            if (type.IsSubclassOf(typeof(DbXmlCmd)))
            {
                m_Commands.Add(name, type);
            }
            else
            {
                throw new SystemException(String.Format("Class {0} is not derived from DbXmlCmd", type.ToString()));
            }
        }

        /// <summary>
        /// Returns null for an unknown command name instead of throwing.
        /// </summary>
        public static Type GetCmd(string name)
        {
            Type ret;
            if (m_Commands.TryGetValue(name, out ret))
            {
                return ret;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Returns null for an unknown name; a profile is returned as well, because profiles share
        /// this registry.
        /// </summary>
        public static DbXmlFunction GetFunc(string name)
        {
            DbXmlFunction ret;
            if (m_Functions.TryGetValue(name, out ret))
            {
                return ret;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Parses a comma- or semicolon-separated name list from the current attribute into list,
        /// e.g. "a, b;_c" adds a, b and _c. Each trimmed part must start with a letter or
        /// underscore and go on with letters, digits or underscores, so "a,,b" or a trailing comma
        /// fails on the empty part. Repeating a name already in list throws.
        /// </summary>
        private static void MakePars(string source, XPathNavigator nav, List<string> list, string item_name)
        {
            string[] parts = nav.Value.Split(',',';');
            foreach (string part_orig in parts)
            {
                string part = part_orig.Trim();
                if (part.Length == 0)
                {
                    DbXmlExc.Throw(source, nav, "Invalid {0} name. At least one character expected", item_name);
                }
                // Char.IsLetter accepts any Unicode letter, not only ASCII.
                if (!Char.IsLetter(part, 0) && part[0] != '_')
                {
                    DbXmlExc.Throw(source, nav, "Invalid {0} name '{1}'", item_name, part);
                }
                foreach (char ch in part)
                {
                    if (ch != '_' && !Char.IsLetterOrDigit(ch))
                    {
                        DbXmlExc.Throw(source, nav, "Invalid {0} name '{1}'", item_name, part);
                    }
                }

                if (list.Contains(part))
                {
                    DbXmlExc.Throw(source, nav, "Duplicate {0} name '{1}'", item_name, part);
                }
                list.Add(part);
            }
        }

        /// <summary>
        /// Parses one XML document and registers its top-level definitions under load_id. An error
        /// thrown part way through leaves earlier definitions registered; AddFile and AddResource
        /// remove them through DeleteItems.
        /// </summary>
        private static void Add(string source, XmlReader xml, int load_id)
        {
            XPathDocument doc = new XPathDocument(xml);
            XPathNavigator nav;

            nav = doc.CreateNavigator();
            // Moves to the first child of the document; a comment or processing instruction before
            // <root> is that child and fails the check below.
            nav.MoveToFirstChild();

            if (!nav.IsNode || nav.Name != "root")
            {
                DbXmlExc.Throw(source,nav, "Firt element must be <root>");
            }
            // An empty <root/> loads nothing and counts as a successful load.
            if (!nav.MoveToFirstChild()) return;
            do
            {
                // Profiles take Fills where functions take Outs; Outs on a profile or Fills on a
                // function falls through to the unknown-attribute error. Both lists go into
                // m_OutsFills.
                if (nav.NodeType == XPathNodeType.Element &&
                   (nav.Name == "func" || nav.Name == "profile"))
                {
                    DbXmlFunction func = new DbXmlFunction();
                    func.m_Profile = nav.Name == "profile";
                    // Every func or profile needs attributes, since Name is required.
                    if (!nav.MoveToFirstAttribute())
                    {
                        DbXmlExc.Throw(source, nav, "Attributes needed");
                    }

                    string name = null;
                    do
                    {
                        if (nav.Name == "Name")
                        {
                            name = nav.Value;
                        }
                        else if (nav.Name == "Pars")
                        {
                            MakePars(source, nav, func.m_Params, "call parameter");
                        }
                        else if (nav.Name == "Outs" && !func.m_Profile)
                        {
                            MakePars(source, nav, func.m_OutsFills, "out parameter");
                        }
                        else if (nav.Name == "Fills" && func.m_Profile)
                        {
                            MakePars(source, nav, func.m_OutsFills, "fill parameter");
                        }
                        else if (nav.Name == "Debug")
                        {
                            // Only the exact string "true" turns debug on; any other value,
                            // including "True", leaves it off.
                            func.m_Debug = nav.Value == "true";
                        }
                        else
                        {
                            DbXmlExc.Throw(source, nav, "Unnown attribute '{0}'", nav.Name);
                        }
                    }
                    while (nav.MoveToNextAttribute());
                    // Returns from the attributes to the element before reading its children.
                    nav.MoveToParent();

                    if (name == null)
                    {
                        DbXmlExc.Throw(source, nav, "'Name' attribute needed");
                    }

                    func.m_Source = source;
                    if (nav is IXmlLineInfo)
                    {
                        func.m_Line = (nav as IXmlLineInfo).LineNumber;
                    }
                    // A function with no body keeps null (Execute rejects it later), while a
                    // profile gets an empty list so profile_items can append to it and DeleteItems
                    // can iterate it.
                    func.m_Nodes = AddNodes(source, nav, load_id);
                    if (func.m_Nodes == null && func.m_Profile) func.m_Nodes = new List<DbXmlNode>();
                    func.m_Name = name;
                    func.m_LoadId = load_id;
                    DbXmlFunction existfunc;
                    // The duplicate check runs after the body is parsed; the message points to
                    // where the first definition came from.
                    if (m_Functions.TryGetValue(name, out existfunc))
                    {
                        DbXmlExc.Throw(source, nav, "Function '{0}' already defined in {1}, line {2}", name, existfunc.m_Source, existfunc.m_Line);
                    }
                    m_Functions.Add(name, func);
                }
                else if (nav.NodeType == XPathNodeType.Element && nav.Name == "profile_items")
                {
                    if (!nav.MoveToFirstAttribute())
                    {
                        DbXmlExc.Throw(source, nav, "Attributes needed");
                    }

                    string name = null;
                    do
                    {
                        if (nav.Name == "Name")
                        {
                            name = nav.Value;
                        }
                        else
                        {
                            DbXmlExc.Throw(source, nav, "Unnown attribute '{0}'", nav.Name);
                        }
                    }
                    while (nav.MoveToNextAttribute());
                    nav.MoveToParent();

                    if (name == null)
                    {
                        DbXmlExc.Throw(source, nav, "'Name' attribute needed");
                    }

                    DbXmlFunction profile;
                    if (!m_Functions.TryGetValue(name, out profile))
                    {
                        DbXmlExc.Throw(source, nav, "Profile '{0}' not defined", name);
                    }
                    else if (!profile.m_Profile)
                    {
                        DbXmlExc.Throw(source, nav, "Symbol '{0}' is function", name);
                    }

                    List<DbXmlNode> list = AddNodes(source, nav, load_id);
                    foreach (DbXmlNode node in list)
                    {
                        profile.m_Nodes.Add(node);
                    }
                }
                else if (nav.NodeType == XPathNodeType.Element && nav.Name == "table")
                {
                    AddTable(source, nav, load_id, false);
                }
                else if (nav.NodeType == XPathNodeType.Element && nav.Name == "table_data")
                {
                    AddTable(source, nav, load_id, true);
                }
                else if (nav.NodeType != XPathNodeType.Comment)
                {
                    DbXmlExc.Throw(source, nav, "Unknown node '{0}' of type '{1}'", nav.Name, nav.NodeType);
                }
            }
            while (nav.MoveToNext());
        }

        /// <summary>
        /// Loads a file and runs one of its functions. If the load fails, it returns without ever
        /// calling done. Otherwise DbXmlFromFile receives the caller's callback and the new load
        /// id, and its Done method is used as the completion callback.
        /// </summary>
        public static void ExecuteFromFile(string file_name,string func_name,DbXmlTaskDone done,params object[] pars)
        {
            int load_id = AddFile(file_name);
            if (load_id == -1) return;
            DbXmlFromFile fd = new DbXmlFromFile(done, load_id);
            Execute(func_name, fd.Done, pars);
        }

        /// <summary>
        /// Runs a named function as a new DbXmlTask. A missing name, a profile or an empty function
        /// is logged and reported by calling done(null). The task is returned only while it is
        /// still processing after Run; a task that finished inside Run gives null, as do all
        /// errors.
        /// </summary>
        public static DbXmlTask Execute(string func_name, DbXmlTaskDone done,params object[] pars)
        {
            DbXmlFunction func;
            if (!m_Functions.TryGetValue(func_name, out func))
            {
                WrapperMain.OutDebug(WrapperOutputType.Error, String.Format("Function '{0}' not found", func_name));
                if (done != null) done(null);
                return null;
            }
            try
            {
                if (func.m_Profile)
                {
                    // DbXmlExc.Throw raises the exception caught below, so profiles and empty
                    // functions end in done(null) rather than an exception to the caller.
                    DbXmlExc.Throw("Could not start profile '{0}' as a function", func.m_Name);
                }
                if (func.m_Nodes == null)
                {
                    DbXmlExc.Throw("Empty functions not supported, function '{0}'", func.m_Name);
                }
                if (!m_NoControlsHide)
                {
                    WrapperMain.Activate(true);
                }
                DbXmlTask task = new DbXmlTask(func, done);
                task.Run(null, pars);
                return task.IsProcessing() ? task : null;
            }
            catch (DbXmlExc ex)
            {
                WrapperMain.OutDebug(WrapperOutputType.Error, ex.Message);
                if (done != null) done(null);
            }
            return null;
        }
        /// <summary>
        /// Runs the function behind a profile item, starting at that item's node; unlike the string
        /// overload it does no profile or empty checks, does not call WrapperMain.Activate, and
        /// returns no task.
        /// </summary>
        public static void Execute(DbXmlProfileItem item, DbXmlTaskDone done, params object[] pars)
        {
            try
            {
                DbXmlTask task = new DbXmlTask(item.m_Func, done);
                task.Run(item.m_Node, pars);
            }
            catch (DbXmlExc ex)
            {
                WrapperMain.OutDebug(WrapperOutputType.Error, ex.Message);
                if (done != null) done(null);
            }
        }
        /// <summary>
        /// Does nothing, and never calls done, when nothing is selected or the selection is not a
        /// DbXmlProfileItem.
        /// </summary>
        public static void Execute(ComboBox combo_box, DbXmlTaskDone done, params object[] pars)
        {
            if (combo_box.SelectedItem is DbXmlProfileItem)
            {
                Execute((DbXmlProfileItem)combo_box.SelectedItem, done, pars);
            }
        }
        /// <summary>
        /// Same rule as the ComboBox overload: only a selected DbXmlProfileItem is run.
        /// </summary>
        public static void Execute(ListBox list_box, DbXmlTaskDone done, params object[] pars)
        {
            if (list_box.SelectedItem is DbXmlProfileItem)
            {
                Execute((DbXmlProfileItem)list_box.SelectedItem, done, pars);
            }
        }

        /// <summary>
        /// Runs a profile in fill mode, and the task appends the entries it produces to list. A
        /// missing name or a plain function is logged, and list is left as it was. The task has no
        /// completion callback.
        /// </summary>
        public static void Fill(List<DbXmlProfileItem> list,string profile_name, params object[] pars)
        {
            DbXmlFunction func;
            if (!m_Functions.TryGetValue(profile_name, out func))
            {
                WrapperMain.OutDebug(WrapperOutputType.Error, String.Format("Profile '{0}' not found", profile_name));
                return;
            }
            try
            {
                if (!func.m_Profile)
                {
                    DbXmlExc.Throw("Could not fill with function '{0}'. Filling is supported by profiles", func.m_Name);
                }
                DbXmlTask task = new DbXmlTask(func, null);
                task.Fill(list, pars);
            }
            catch (DbXmlExc ex)
            {
                WrapperMain.OutDebug(WrapperOutputType.Error, ex.Message);
            }
        }
        /// <summary>
        /// The combo box is cleared even when filling fails, so an error leaves it empty; when
        /// there are items, the first one is selected.
        /// </summary>
        public static void Fill(ComboBox combo, string profile_name, params object[] pars)
        {
            List<DbXmlProfileItem> list = new List<DbXmlProfileItem>();
            Fill(list, profile_name, pars);
            combo.Items.Clear();
            foreach (DbXmlProfileItem item in list)
            {
                combo.Items.Add(item);
            }
            if (combo.Items.Count > 0)
            {
                combo.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Same as the ComboBox overload but sets no selection.
        /// </summary>
        public static void Fill(ListBox list_box, string profile_name, params object[] pars)
        {
            List<DbXmlProfileItem> list = new List<DbXmlProfileItem>();
            Fill(list, profile_name, pars);
            list_box.Items.Clear();
            foreach (DbXmlProfileItem item in list)
            {
                list_box.Items.Add(item);
            }
        }

        /// <summary>
        /// Evaluates a record expression that must yield a DbXmlArray, wrapping it in braces when
        /// it does not already start with one, so 1,2 is evaluated as {1,2}. Evaluation errors are
        /// rethrown with the XML source position attached.
        /// </summary>
        private static DbXmlArray GetRecord(string source, XPathNavigator nav, DbXmlTask task, string exp)
        {
            exp = exp.Trim();
            if (exp[0] != '{')
            {
                exp = '{' + exp + '}';
            }
            DbXmlArray array = null;
            try
            {
                array = task.GetExpression(exp) as DbXmlArray;
            }
            catch (DbXmlExc ex)
            {
                DbXmlExc.Throw(source, nav, "{0}", ex.Message);
            }
            if (array == null)
            {
                DbXmlExc.Throw(source, nav, "Internal error: Table record is not DbXmlArray");
            }
            return array;
        }
        /// <summary>
        /// Returns the live registry, not a copy, so changes made through it affect every later
        /// lookup.
        /// </summary>
        public static Dictionary<string, DbXmlTable> GetTables()
        {
            return m_Tables;
        }

        /// <summary>
        /// Handles both &lt;table&gt; and &lt;table_data&gt;. A table defines its columns from
        /// Fields, with the runtime types of the matching Default values, and then loads rows.
        /// table_data only adds rows to a table that is already registered. Row values are
        /// evaluated by a task with no function and must match column types exactly.
        /// </summary>
        private static void AddTable(string source, XPathNavigator nav, int load_id, bool only_data)
        {
            List<string> fields = null;
            string name = null, default_val = null;
            // ReadOnly defaults to true when the attribute is absent.
            bool readonly_flag = true;

            if (!nav.MoveToFirstAttribute())
            {
                DbXmlExc.Throw(source, nav, "Attributes needed");
            }
            do
            {
                if (nav.Name == "Name")
                {
                    name = nav.Value;
                }
                else if (nav.Name == "Fields")
                {
                    fields = new List<string>();
                    MakePars(source, nav, fields, "field");
                }
                else if (nav.Name == "Default")
                {
                    default_val = nav.Value;
                }
                else if (nav.Name == "ReadOnly")
                {
                    switch (nav.Value)
                    {
                        case "true":
                            readonly_flag = true;
                            break;
                        case "false":
                            readonly_flag = false;
                            break;
                        default:
                            DbXmlExc.Throw(source, nav, "Invalid type in field '{0}'. Value have to be bool", nav.Name);
                            break;
                    }
                }
                else
                {
                    DbXmlExc.Throw(source, nav, "Unnown attribute '{0}'", nav.Name);
                }
            }
            while (nav.MoveToNextAttribute());
            nav.MoveToParent();

            if (name == null || name.Length == 0)
            {
                DbXmlExc.Throw(source, nav, "Attribute 'Name' is missing or empty");
            }

            // A task with no function and no callback, used only to evaluate default and row
            // expressions.
            DbXmlTask task = new DbXmlTask(null, null);
            DbXmlTable exists, table;
            if (only_data)
            {
                if (!m_Tables.TryGetValue(name, out table))
                {
                    DbXmlExc.Throw(source, nav, "Table '{0}' not defined", name);
                }
                if (fields != null)
                {
                    DbXmlExc.Throw(source, nav, "Cannot provide 'Fields' in 'table_data'");
                }
                if (default_val != null)
                {
                    DbXmlExc.Throw(source, nav, "Cannot provide 'Default' in 'table_data'");
                }
                // The load id is recorded before any row is added, so if a row fails part way
                // through, DeleteItems can still remove the rows already added by this load
                // through RemoveRecords.
                if (table.m_ExtLoadIds == null) table.m_ExtLoadIds = new List<int>();
                table.m_ExtLoadIds.Add(load_id);
            }
            else
            {
                // A new table is validated completely before any DataTable is built: a unique
                // name, a non-empty Fields list and a non-empty Default.
                if (m_Tables.TryGetValue(name, out exists))
                {
                    DbXmlExc.Throw(source, nav, "Table already defined in {0}, line {1}", exists.m_Source, exists.m_Line);
                }
                if (fields == null || fields.Count == 0)
                {
                    DbXmlExc.Throw(source, nav, "Attribute 'Fields' is missing or empty");
                }
                if (default_val == null || default_val.Length == 0)
                {
                    DbXmlExc.Throw(source, nav, "Attribute 'Default' is missing or empty");
                }
                table = new DbXmlTable();
                table.m_Source = source;
                table.m_LoadId = load_id;
                if (nav is IXmlLineInfo)
                {
                    table.m_Line = (nav as IXmlLineInfo).LineNumber;
                }
                table.TableName = "XML(" + name + ")";
                table.m_ReadOnly = readonly_flag;
                table.m_Default = GetRecord(source, nav, task, default_val);
                // Fields and defaults pair up by position, e.g. three fields with two defaults
                // fails with "Provided 3 field(s) and 2 default value(s)".
                if (table.m_Default.Length != fields.Count)
                {
                    DbXmlExc.Throw(source, nav, "Provided {0} field(s) and {1} default value(s)", fields.Count, table.m_Default.Length);
                }
                // Each column's type is taken from its default value, so a field whose default
                // evaluates to an int only accepts int values in rows.
                for (int a = 0; a < table.m_Default.Length; a++)
                {
                    table.Columns.Add(fields[(int)a], table.m_Default.Get(a).GetType());
                    table.Columns[(int)a].ReadOnly = true;
                }
                // Added after the data columns so that data column indexes stay equal to default
                // indexes; RemoveRecords filters on it.
                table.Columns.Add("__load_id", typeof(int));
            }

            // Child elements supply rows in two styles: <fields> sets columns by attribute name,
            // and <rec Rec="..."> sets them by position.
            bool flag = nav.MoveToFirstChild();
            while (flag)
            {
                if(nav.NodeType == XPathNodeType.Element && nav.Name == "fields")
                {
                    DataRow row = table.NewRow();
                    
                    if (nav.MoveToFirstAttribute())
                    {
                        do
                        {
                            // IndexOf matches the attribute name against column names; an unknown
                            // name is an error.
                            int idx = table.Columns.IndexOf(nav.Name);
                            if (idx < 0)
                            {
                                DbXmlExc.Throw(source, nav, "Filed '{0}' not defined in table '{1}'", nav.Name, name);
                            }
                            object value = null;
                            try
                            {
                                value = task.GetExpression(nav.Value);
                            }
                            catch (DbXmlExc ex)
                            {
                                DbXmlExc.Throw(source, nav, "{0}", ex.Message);
                            }
                            // Types must match exactly with no conversion, so a value that
                            // evaluates to a different type than the column's default is rejected.
                            if (value.GetType() != table.Columns[idx].DataType)
                            {
                                DbXmlExc.Throw(source, nav, "Different types in field '{0}' definition. Field is '{1}' and value '{2}'", table.Columns[idx].ColumnName, table.Columns[idx].DataType, value.GetType());
                            }
                            row[idx] = value;
                        }
                        while (nav.MoveToNextAttribute());
                        nav.MoveToParent();
                    }
                    // Columns left unset are still DBNull and get the table's default; only data
                    // columns are covered, since m_Default.Length excludes __load_id.
                    for (int a = 0; a < table.m_Default.Length; a++)
                    {
                        if (row[a].GetType() == typeof(DBNull))
                        {
                            row[a] = table.m_Default.Get(a);
                        }
                    }
                    row["__load_id"] = load_id;
                    table.Rows.Add(row);
                }
                else if (nav.NodeType == XPathNodeType.Element && nav.Name == "rec")
                {
                    if (!nav.MoveToFirstAttribute())
                    {
                        DbXmlExc.Throw(source, nav, "Attributes needed");
                    }
                    do
                    {
                        // Each Rec attribute yields one row, with values assigned by position
                        // starting at the first column.
                        if (nav.Name == "Rec")
                        {
                            DbXmlArray array = GetRecord(source, nav, task, nav.Value);
                            DataRow row = table.NewRow();
                            if (array.Length > table.Columns.Count)
                            {
                                DbXmlExc.Throw(source, nav, "Too many initializers provided");
                            }
                            for (int a = 0; a < array.Length; a++)
                            {

                                object value = array.Get(a);
                                if (value.GetType() != table.Columns[a].DataType)
                                {
                                    DbXmlExc.Throw(source, nav, "Different types in field '{0}' definition. Field is '{1}' and value '{2}'", table.Columns[a].ColumnName, table.Columns[a].DataType, value.GetType());
                                }
                                row[a] = value;
                                
                            }
                            // Trailing columns not covered by the array get defaults, e.g. with
                            // fields a,b,c and a two-value record, c takes its default.
                            for (int a = 0; a < table.m_Default.Length; a++)
                            {
                                if (row[a].GetType() == typeof(DBNull))
                                {
                                    row[a] = table.m_Default.Get(a);
                                }
                            }
                            row["__load_id"] = load_id;
                            table.Rows.Add(row);
                        }
                        else
                        {
                            DbXmlExc.Throw(source, nav, "Unnown attribute '{0}'", nav.Name);
                        }
                    }
                    while (nav.MoveToNextAttribute());
                    nav.MoveToParent();
                }
                else if (nav.NodeType != XPathNodeType.Comment)
                {
                    DbXmlExc.Throw(source, nav, "Unknown element '{0}'", nav.Name);
                }
                // After the last child, nav returns to the table element so Add can move on to the
                // next top-level sibling.
                if (!nav.MoveToNext())
                {
                    nav.MoveToParent();
                    break;
                }
            }
            // Marks the loaded rows as the unchanged baseline for the DataTable's change tracking.
            table.AcceptChanges();
            // A new table is registered only after all its rows are parsed, so a failing <table>
            // leaves nothing behind in m_Tables.
            if (!only_data)
            {
                m_Tables.Add(name, table);
            }
        }

        /// <summary>
        /// Deletes the rows that a table_data load added to a table from another load; it only acts
        /// when that load id was recorded in m_ExtLoadIds.
        /// </summary>
        private static void RemoveRecords(DbXmlTable table, int load_id)
        {
            if (table.m_ExtLoadIds == null) return;
            if (!table.m_ExtLoadIds.Contains(load_id)) return;
            table.m_ExtLoadIds.Remove(load_id);
            // The filter is built from the numeric id, e.g. load 3 gives "__load_id=3".
            DataRow[] rows = table.Select("__load_id=" + load_id);
            if (rows == null || rows.Length == 0) return;
            foreach(DataRow row in rows)
            {
                row.Delete();
            }
            // Delete only marks the rows; AcceptChanges then removes them from the table.
            table.AcceptChanges();
        }

        /// <summary>
        /// Looks up by the Name attribute and returns null when no such table is registered.
        /// </summary>
        public static DbXmlTable GetTable(string name)
        {
            DbXmlTable t;
            if (m_Tables.TryGetValue(name, out t))
            {
                return t;
            }
            else
            {
                return null;
            }
        }
    }
}
