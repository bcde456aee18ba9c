using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Wrapper
{
    /// <summary>
    /// Modal form holding database views: initializes them with its parameter when loaded;
    /// the open ones are closed on logout and disabled while the device is busy.
    /// </summary>
    public class DbModalForm : Form
    {
        /// <summary>
        /// A form is registered in OnLoad before InitBasicViews, so ModalShowed is already true
        /// while views initialize.
        /// </summary>
        static List<DbModalForm> m_Open = new List<DbModalForm>();

        protected object m_Par;

        public DbModalForm()
        {
        }

        public DbModalForm(object par)
        {
            m_Par = par;
        }

        public static bool ModalShowed
        {
            get { return m_Open.Count > 0; }
        }

        public static void CloseAll()
        {
            // Close removes the form from m_Open through OnFormClosed, so the loop walks a copy.
            foreach (DbModalForm form in m_Open.ToArray())
                form.Close();
        }

        public static void SetAllEnabled(bool enabled)
        {
            foreach (DbModalForm form in m_Open)
                form.Enabled = enabled;
        }

        protected virtual void InitBasicViews()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            m_Open.Add(this);
            InitBasicViews();
            base.OnLoad(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_Open.Remove(this);
            base.OnFormClosed(e);
        }
    }
}
