/*
 * Keeps a single instance of a program running by means of a named system mutex. The first process
 * to create the mutex runs its startup callback while holding it. A later process instead looks
 * for another process with its own process name, optionally shows a dialog, and hands that
 * process's main window handle to an already-running callback. The Type-based overloads store the
 * form type, the show flag and an optional dialog type in static fields, then route to the default
 * CreatedNew and AlreadyRunning methods, which read those fields, so one of those overloads must
 * run first.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace WinUtils
{
    /// <summary>
    /// Static entry point that only forwards its arguments to UniqueProgramInstance.
    /// </summary>
    public class UniqueProgram
    {
        public static void StartUnique(string programName, bool showDialogIfAlreadyRunning, bool showForm, Type mainFormType)
        {
            UniqueProgramInstance.SetUniqueInstance(programName, showDialogIfAlreadyRunning, showForm, mainFormType);
        }

        public static void StartUnique(string programName, bool showDialogIfAlreadyRunning, 
            UniqueProgramInstance.CreatedNewDel createdNewDel, UniqueProgramInstance.AlreadyRunningDel alreadyRunningDel)
        {
            UniqueProgramInstance.SetUniqueInstance(programName, showDialogIfAlreadyRunning, createdNewDel, alreadyRunningDel);
        }
    }
    
    public class UniqueProgramInstance
    {
        private static Type m_MainFormType;
        /// <summary>
        /// Once the customMessageBox overload assigns this, it stays set for later calls, because
        /// no overload clears it.
        /// </summary>
        private static Type m_CustomMessageBox = null;
        private static bool m_ShowForm;

        public static void SetUniqueInstance(string programName, bool showDialogIfAlreadyRunning, bool showForm, Type mainFormType)
        {
            m_MainFormType = mainFormType;
            m_ShowForm = showForm;
            UniqueProgramInstance.SetUniqueInstance(programName, showDialogIfAlreadyRunning, CreatedNew, AlreadyRunning);
        }

        public static void SetUniqueInstance(string programName, Type customMessageBox, bool showForm, Type mainFormType)
        {
            m_MainFormType = mainFormType;
            m_ShowForm = showForm;
            m_CustomMessageBox = customMessageBox;
            // Passing a dialog type always turns the already-running dialog on.
            UniqueProgramInstance.SetUniqueInstance(programName, true, CreatedNew, AlreadyRunning);
        }

        public delegate void CreatedNewDel();
        public delegate void AlreadyRunningDel(IntPtr mainWindowHandle);

        public static void SetUniqueInstance(
            string programName, bool showDialogIfAlreadyRunning, CreatedNewDel createdNew, AlreadyRunningDel alreadyRunning)
        {
            bool createdNewStatus = true;
            // The mutex is owned from creation and lives inside the using block, so it is held for
            // as long as the createdNew callback runs. With CreatedNew, that is the whole
            // Application.Run message loop.
            using (System.Threading.Mutex mutex = new System.Threading.Mutex(true, programName, out createdNewStatus))
            {
                if (createdNewStatus)
                {
                    if (createdNew != null)
                        createdNew();
                }
                else
                {
                    Process currentProcess = Process.GetCurrentProcess();

                    // The mutex is matched by programName, but the other instance is found by this
                    // process's name. If no other process has that name, no dialog is shown and no
                    // callback runs.
                    foreach (var process in Process.GetProcessesByName(currentProcess.ProcessName))
                    {
                        if (process.Id != currentProcess.Id)
                        {
                            if (showDialogIfAlreadyRunning)
                            {
                                if (m_CustomMessageBox != null)
                                {
                                    // Only a public parameterless constructor is found, and the
                                    // type must derive from Form or the cast below throws.
                                    var ctor = m_CustomMessageBox.GetConstructor(new Type[] { });
                                    if (ctor == null)
                                    {
                                        throw new SystemException("Type '{0}' has not no parametric constructor.");
                                    }
                                    System.Windows.Forms.Form frm = null;
                                    try
                                    {
                                        frm = (System.Windows.Forms.Form)ctor.Invoke(new object[] { });
                                    }
                                    catch (Exception e)
                                    {
                                        throw e;
                                    }
                                    frm.ShowDialog();
                                }
                                else
                                {
                                    // Shows a standard OK message box with a stop icon, captioned
                                    // with the process name.
                                    MessageBox.Show(
                                        string.Format(@"Visit this website <a href=""http://www.sears.com/fitness-sports-treadmills/c-1020252"">here.", currentProcess.ProcessName),
                                        currentProcess.ProcessName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                }
                            }
                            if (alreadyRunning != null)
                            {
                                alreadyRunning(process.MainWindowHandle);
                            }

                            // Only the first other matching process is handled.
                            break;
                        }
                    }
                }
            }
        }

        public static void CreatedNew()
        {
            // Needs a SetUniqueInstance overload taking a Type to have set m_MainFormType
            // beforehand.
            var ctor = m_MainFormType.GetConstructor(new Type[] { });
            if (ctor == null)
            {
                throw new SystemException("Type '{0}' has not no parametric constructor.");
            }
            System.Windows.Forms.Form frm = null;
            try
            {
                frm = (System.Windows.Forms.Form)ctor.Invoke(new object[] { });
            }
            catch (Exception e)
            {
                throw e;
            }

            // The form is built either way. Without m_ShowForm the message loop runs with no main
            // form, so it keeps running until Application.Exit is called.
            if (m_ShowForm)
            {
                Application.Run(frm);
            }
            else
            {
                Application.Run();
            }
        }

        public static void AlreadyRunning(IntPtr mainWindowHandle)
        {
            // Minimizing and then restoring brings the other window back even when it was
            // minimized. Its frame is then redrawn and it is moved to the foreground.
            user32dll.ShowWindow(mainWindowHandle, ShowWindowCommands.Minimize);
            user32dll.ShowWindow(mainWindowHandle, ShowWindowCommands.Restore);
            user32dll.RedrawWindow(mainWindowHandle, IntPtr.Zero, IntPtr.Zero,
                user32dll.RedrawWindowFlags.Frame | user32dll.RedrawWindowFlags.UpdateNow | user32dll.RedrawWindowFlags.Invalidate);
            user32dll.SetForegroundWindow(mainWindowHandle);

            // Asks this second instance to shut down once the first instance's window has been
            // brought forward.
            Application.Exit();
        }
    }
}
