using System.Runtime.InteropServices;

namespace WinUtils.TaskbarExtensions
{
    // Shell taskbar button interface (shobjidl.h); only the first slot, HrInit, is called
    [ComImport]
    [Guid("ea1afb91-9e28-4b86-90e9-9e9f8a5eefaf")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    internal interface ITaskbarList3
    {
        void HrInit();
    }

    /// <summary>
    /// COM class for the shell taskbar list; creating it with new yields an object castable to
    /// ITaskbarList3.
    /// </summary>
    [ComImport]
    [Guid("56FDF344-FD6D-11d0-958A-006097C9A090")]
    [ClassInterface(ClassInterfaceType.None)]
    internal class TaskbarList
    {
    }
}
