/*
 * Lazily creates one shared ITaskbarList3 on the first read of TaskbarList and calls HrInit on it,
 * using double-checked locking on _syncLock so concurrent first callers build only one instance.
 */
namespace WinUtils.TaskbarExtensions
{
    public static class TaskbarListManager
    {
        #region Properties
        static ITaskbarList3 _taskbarList;
        internal static ITaskbarList3 TaskbarList
        {
            get
            {
                if (_taskbarList == null)
                {
                    lock (_syncLock)
                    {
                        if (_taskbarList == null)
                        {
                            _taskbarList = (ITaskbarList3)(object)new TaskbarList();
                            _taskbarList.HrInit();
                        }
                    }
                }
                return _taskbarList;
            }
        }

        /// <summary>
        /// A static field initializer, so the lock object exists before the getter can first run.
        /// </summary>
        static object _syncLock = new object();
        #endregion
    }
}
