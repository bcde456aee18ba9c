/*
 * Keeps a program to a single running instance by taking a named mutex. The first process to
 * create the mutex runs its startup callback while holding it. Any later process looks for another
 * process with the same process name and passes that process's main window handle to a callback.
 * UniqueProgram only forwards to UniqueProgramInstance. The Type-based overload stores the form
 * type and show flag in static fields, then uses CreatedNew, which builds the form through its
 * parameterless constructor and runs the message loop, and AlreadyRunning, which brings the other
 * window forward and exits.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace WinUtils
{
    public class UniqueProgram
    {
        public static void StartUnique(string programName, bool showDialogIfAlreadyRunning, bool showForm, Type mainFormType)
        {
            UniqueProgramInstance.SetUniqueInstance(programName, showDialogIfAlreadyRunning, showForm, mainFormType);
        }

        public static void StartUnique(string programName, bool showDialogIfAlreadyRunning, UniqueProgramInstance.CreatedNewDel createdNewDel, UniqueProgramInstance.AlreadyRunningDel alreadyRunningDel)
        {
            UniqueProgramInstance.SetUniqueInstance(programName, showDialogIfAlreadyRunning, createdNewDel, alreadyRunningDel);
        }

    }

    public class UniqueProgramInstance
    {
        public delegate void CreatedNewDel();
        /// <summary>
        /// Receives Process.MainWindowHandle of the other process, which is IntPtr.Zero when that
        /// process has no main window.
        /// </summary>
        public delegate void AlreadyRunningDel(IntPtr mainWindowHandle);

        /// <summary>
        /// Set only by the Type-based SetUniqueInstance and read by CreatedNew, so CreatedNew must
        /// not be called before that overload.
        /// </summary>
        static Type m_MainFormType;
        static bool m_ShowForm;

        public static void SetUniqueInstance(string programName, bool showDialogIfAlreadyRunning, bool showForm, Type mainFormType)
        {
            m_MainFormType = mainFormType;
            m_ShowForm = showForm;
            SetUniqueInstance(programName, showDialogIfAlreadyRunning, new CreatedNewDel(CreatedNew), new AlreadyRunningDel(AlreadyRunning));
        }

        public static void SetUniqueInstance(string programName, bool showDialogIfAlreadyRunning, CreatedNewDel createdNew, AlreadyRunningDel alreadyRunning)
        {
            bool createdNewValue = true;
            // initiallyOwned is true, so the first instance holds the mutex for the whole using
            // block, including the createdNew callback and any message loop it runs.
            using (Mutex m = new Mutex(true, programName, out createdNewValue))
            {
                if (createdNewValue)
                {
                    if (createdNew != null)
                        createdNew();
                }
                else
                {
                    Process currentProcess = Process.GetCurrentProcess();
                    // The other instance is found by process name, not through the mutex. The
                    // first match with a different Id is used, and the loop stops there whether or
                    // not a callback was given.
                    foreach (Process process in Process.GetProcessesByName(currentProcess.ProcessName))
                    {
                        if (process.Id != currentProcess.Id)
                        {
                            if (showDialogIfAlreadyRunning)
                            {
                                MessageBox.Show($"Application '{currentProcess.ProcessName}' is already running.", currentProcess.ProcessName,
                                       MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            }
                            if (alreadyRunning == null)
                                break;

                            alreadyRunning(process.MainWindowHandle);
                            break;
                        }
                    }
                }
            }
        }

        public static void CreatedNew()
        {
            // m_MainFormType is null unless the Type-based overload ran first, and then this call
            // throws.
            System.Reflection.ConstructorInfo ci = m_MainFormType.GetConstructor(new Type[0]);
            if (ci == null)
                throw new SystemException(string.Format("Type '{0}' has not no parametric constructor.", m_MainFormType.FullName));

            Form mainForm = null;
            try
            {
                mainForm = (Form) ci.Invoke(new object[0]);
            }
            catch (Exception e)
            {
                throw e;
            }

            // With m_ShowForm false the form is still constructed but not shown, and
            // Application.Run without a form keeps running until Application.Exit is called.
            if (m_ShowForm)
                Application.Run(mainForm);
            else
                Application.Run();
        }

        public static void AlreadyRunning(IntPtr mainWindowHandle)
        {
            const uint RDW_INVALIDATE = 0x0001;
            const uint RDW_UPDATENOW = 0x0100;
            const uint RDW_FRAME = 0x0400;

            // Minimizing and then restoring brings the window back even when it was minimized. The
            // redraw then repaints the frame and client area at once before the window is made
            // foreground.
            user32dll.ShowWindow(mainWindowHandle, ShowWindowCommands.Minimize);
            user32dll.ShowWindow(mainWindowHandle, ShowWindowCommands.Restore);
            user32dll.RedrawWindow(mainWindowHandle, IntPtr.Zero, IntPtr.Zero, RDW_UPDATENOW | RDW_INVALIDATE | RDW_FRAME);
            user32dll.SetForegroundWindow(mainWindowHandle);

            // Ends this second instance's message loops. The other process, whose window was just
            // brought forward, keeps running.
            Application.Exit();
        }
    }
}
