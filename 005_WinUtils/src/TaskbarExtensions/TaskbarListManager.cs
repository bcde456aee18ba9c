/*
 * Lazily creates one shared ITaskbarList3 by casting a new TaskbarList, then calls HrInit on it
 * once, so every caller of TaskbarList gets the same instance.
 */
using System.Runtime.CompilerServices;

namespace WinUtils.TaskbarExtensions
{
    public static class TaskbarListManager
    {
        private static object _syncLock = new object();

        private static ITaskbarList3 _taskbarList;

        internal static ITaskbarList3 TaskbarList
        {
            get
            {
                // Double-checked: the unlocked test skips the lock once the instance exists, and
                // the locked test keeps two threads that both saw null from each creating one.
                if (_taskbarList == null)
                {
                    lock (_syncLock)
                    {
                        if (_taskbarList == null)
                        {
                            _taskbarList = (ITaskbarList3)new TaskbarList();
                            _taskbarList.HrInit();
                        }
                    }
                }
                return _taskbarList;
            }
        }
    }
}
