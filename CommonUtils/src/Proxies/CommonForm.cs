/*
 * Wraps the main WinForms form for the libraries. It forwards position, size, start position,
 * enabling and focus, maps the window state to a two-value enum and finds the innermost focused
 * control. Through Handle it is an IWin32Window, so it can be passed as the owner of dialogs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils.Proxies
{
    /// <summary>
    /// The application's main form as the libraries see it.
    /// </summary>
    public class CommonForm : IWin32Window
    {
        public enum WindowStateEnum
        {
            Normal,
            Maximized
        }

        private Form m_Form;

        public CommonForm(Form form)
        {
            m_Form = form;
        }

        public Form Form
        {
            get { return m_Form; }
        }

        public IntPtr Handle
        {
            get { return m_Form.Handle; }
        }

        public Point Location
        {
            get { return m_Form.Location; }
            set { m_Form.Location = value; }
        }

        public Size Size
        {
            get { return m_Form.Size; }
            set { m_Form.Size = value; }
        }

        public FormStartPosition StartPosition
        {
            set { m_Form.StartPosition = value; }
        }

        public WindowStateEnum WindowState
        {
            // A minimized form reads as Normal, because only Maximized is told apart.
            get { return m_Form.WindowState == FormWindowState.Maximized ? WindowStateEnum.Maximized : WindowStateEnum.Normal; }
            set { m_Form.WindowState = value == WindowStateEnum.Maximized ? FormWindowState.Maximized : FormWindowState.Normal; }
        }

        public bool Enabled
        {
            get { return m_Form.Enabled; }
            set { m_Form.Enabled = value; }
        }

        public void Focus()
        {
            m_Form.Focus();
        }

        /// <summary>
        /// The innermost focused control of the form, or null.
        /// </summary>
        public CommonControl FindFocus()
        {
            Control control = m_Form.ActiveControl;
            // Descends through nested container controls, such as a UserControl inside the form,
            // until one has no active child; the last control reached is the focused one.
            while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
                control = ((ContainerControl)control).ActiveControl;
            // Each call makes a new wrapper, so two results for the same control are different
            // objects.
            return control == null ? null : new CommonControl(control);
        }
    }
}
