/*
 * Hosts a given database viewer control in a viewer window. The static Show method sizes, fills
 * and opens the window, and the Closed handler detaches the control again; both use the two static
 * fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace ZenvoFen.VirtualSoundCard
{
    /// <summary>
    /// Interaction logic for DbViewerWindow.xaml
    /// </summary>
    public partial class DbViewerWindow : Window
    {
        private static DbViewerWindow m_DbViewer;
        private static Wrapper.DbWpfViewer m_Db;

        /// <summary>
        /// Any exception during setup is shown in a message box and is not passed on to the caller.
        /// </summary>
        public static void Show(Window owner, DbViewerWindow viewer,
                                Wrapper.DbWpfViewer dbViewer)
        {
            try
            {
                m_DbViewer = viewer;
                m_DbViewer.Width = 500;
                m_DbViewer.Height = 800;
                m_DbViewer.Content = dbViewer;
                m_DbViewer.WindowState = WindowState.Maximized;
                // The handler reads the static fields, so it acts on whichever window and control
                // were passed last.
                m_DbViewer.Closed += viewer_Closed;
                m_DbViewer.Show();
                m_Db = dbViewer;
            }
            catch (Exception eex)
            {
                MessageBox.Show(eex.Message);
            }
        }

        private static void viewer_Closed(object sender, EventArgs e)
        {
            // Clearing Content frees the control from this window, since a WPF element can have
            // only one logical parent; the same control can then be placed in another window.
            m_DbViewer.RemoveLogicalChild(m_Db);
            m_DbViewer.Content = null;
        }

        public DbViewerWindow()
        {
            InitializeComponent();
        }
    }
}
