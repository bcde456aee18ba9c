using System.Data;
using System.IO;
using System.Reflection;
using Wrapper;

namespace ZenvoFenUtils
{
    /// <summary>
    /// Start of the ZenvoFen utilities: their DbXml functions and the authorized user
    /// </summary>
    public static partial class Main
    {
        /// <summary>
        /// id is -1 when no row of the users table has the given name.
        /// </summary>
        public delegate void GetActualAuthorizedUserDoneDel(string name, decimal id);

        private const string UsersTable = "ELLELIX_SRVT_USERS";
        private const string ScriptResource = "ZenvoFenUtils.Xml.ZenvoFenUtils.xml";
        private const string ConsoleScriptResource = "ZenvoFenUtils.Xml.ZenvoFenUtilsConsole.xml";

        /// <summary>
        /// Becomes true only once the main script has been registered; AddResource returning -1
        /// counts as failure.
        /// </summary>
        private static bool s_inited = false;

        /// <summary>
        /// Registers the DbXml functions of ZenvoFenUtils (once)
        /// </summary>
        public static void Init()
        {
            // After a failed registration s_inited stays false, so the next call tries again.
            if (s_inited) return;
            // Manifest resource names are built from the default namespace and folder path. Moving
            // or renaming the xml changes them, and GetManifestResourceStream then returns null.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ScriptResource))
            using (StreamReader reader = new StreamReader(stream))
            {
                s_inited = DbXmlExecutor.AddResource("ZenvoFenUtils.xml", reader.ReadToEnd()) != -1;
            }
            // The console script is added whatever the first result was, and its own result never
            // affects s_inited.
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(ConsoleScriptResource))
            using (StreamReader reader = new StreamReader(stream))
            {
                DbXmlExecutor.AddResource("ZenvoFenUtilsConsole.xml", reader.ReadToEnd());
            }
        }

        /// <summary>
        /// Finds the server user the Wrapper is logged in as; done gets its name and id, or id -1
        /// </summary>
        public static void GetActualAuthorizedUser(string user, GetActualAuthorizedUserDoneDel done)
        {
            DbAccessor accessor = new DbAccessor();
            // The handler is given before ReadRows and End, so it is in place when the read
            // finishes.
            accessor.Begin(delegate
            {
                DataTable users = accessor.GetTable(UsersTable);
                // A missing table or an empty user gives no rows, so done gets -1.
                DataRow[] rows = (users == null || string.IsNullOrEmpty(user)) ? new DataRow[0] :
                    users.Select("pName='" + DbDataTable.EscapeSpecialCharacters(user) + "'");
                if (rows.Length == 0)
                    done(user, -1m);
                else
                    done((string)rows[0]["pName"], (decimal)rows[0]["UserId"]);
            });
            accessor.ReadRows(UsersTable, string.Empty);
            accessor.End();
        }
    }
}
