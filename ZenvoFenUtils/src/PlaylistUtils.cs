using Wrapper;

namespace ZenvoFenUtils
{
    /// <summary>
    /// Play lists of the local session database (DbXml function AddFileToPlayList).
    /// </summary>
    public static class PlaylistUtils
    {
        /// <summary>
        /// Adds a file to the play list; with addSessionSource the session gets a play-list source for it;
        /// with unique a file already in the list is not added again. done(true) when the file was added.
        /// </summary>
        public static void AddFileToPlayList(string fileName, decimal playListId, decimal sessionId, bool addSessionSource, WrapperBoolDel done, bool unique)
        {
            DbXmlExecutor.Execute("AddFileToPlayList", (DbXmlTask task) =>
            {
                // done gets false when the task is null or the "added" var is missing or anything
                // other than boolean true.
                if (done != null)
                    done(task != null && true.Equals(task.GetVar("added", false)));
            }, fileName, playListId, sessionId, addSessionSource, unique);
        }
    }
}
