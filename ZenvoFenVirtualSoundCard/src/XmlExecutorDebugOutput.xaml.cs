/*
 * Shows a debug output control inside a window through a Windows Forms host. The window is kept in
 * a static field, and the closed handler detaches the control from the host.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Wrapper;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using Wrapper.TracePrint;

namespace ZenvoFen.VirtualSoundCard
{
    public partial class XmlExecutorDebugOutput : System.Windows.Window
    {
        private static XmlExecutorDebugOutput m_DebugOutputWindow;

        public XmlExecutorDebugOutput()
        {
            InitializeComponent();
        }

        public static void Show(Window owner, DebugOutput debugOutput)
        {
            m_DebugOutputWindow = new XmlExecutorDebugOutput();
            m_DebugOutputWindow.Closed += new EventHandler(viewer_Closed);
            if (!m_DebugOutputWindow.IsVisible)
            {
                m_DebugOutputWindow.Show();
                m_DebugOutputWindow.Owner = owner;
                // The control is attached only after the window is shown and its owner set.
                m_DebugOutputWindow.windowsFormsHost1.Child = debugOutput;
            }
        }

        static void viewer_Closed(object sender, EventArgs e)
        {
            m_DebugOutputWindow.windowsFormsHost1.Child = null;
        }
    }
}
