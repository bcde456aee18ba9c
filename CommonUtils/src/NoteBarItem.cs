/*
 * Describes one NoteBar entry: its text, icon type and colors, which default to a bulb icon and
 * the system tooltip colors. It implements IComponent only by storing a Site and raising Disposed.
 * Attaching it to a parent copies the parent's colors onto it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CommonUtils
{
	public class NoteBarItem : IComponent
	{
		#region Fields

		NoteBar.ImageTypeEnum m_iconType;

		Color m_backColor;
		String m_text;
		Color m_foreColor;

		private NoteBar m_parent;

		private ISite m_curSite;

		#endregion

		#region Construction

		public NoteBarItem()
		{
			m_parent = null;
			m_iconType = NoteBar.ImageTypeEnum.Bulb;

			m_text = String.Empty;
			m_foreColor = SystemColors.InfoText;
			m_backColor = SystemColors.Info;
		}

		/// <summary>
		/// Used by the collection's Add. Assigning Parent throws on null, and the parent colors it
		/// copies are replaced by the defaults set below.
		/// </summary>
		internal NoteBarItem(NoteBar parent)
		{
			Parent = parent;

			m_iconType = NoteBar.ImageTypeEnum.Bulb;

			m_text = String.Empty;
			m_foreColor = SystemColors.InfoText;
			m_backColor = SystemColors.Info;
		}

		#endregion

		#region Class functionality

		public event EventHandler Disposed;

		/// <summary>
		/// Only raises Disposed; the item holds nothing else to free.
		/// </summary>
		public virtual void Dispose()
		{
			if (Disposed != null)
			    Disposed(this, EventArgs.Empty);
		}

		public virtual ISite Site
		{
			get { return m_curSite; }
			set { m_curSite = value; }
		}

		#endregion

		#region Object model

		public NoteBar.ImageTypeEnum IconType
		{
			get { return m_iconType; }
			set { m_iconType = value; }
		}

		[Browsable(false)]
		public NoteBar Parent
		{
			get { return m_parent; }
			internal set
			{
				// A null value throws NullReferenceException. A non-null parent overwrites
				// ForeColor and BackColor with its own, so colors set before attaching are lost.
				m_parent = value;

				if (m_parent == null)
				    throw new NullReferenceException("Parent could not be null!");

				this.ForeColor = m_parent.ForeColor;
				this.BackColor = m_parent.BackColor;
			}
		}

		public String Text
		{
			get { return m_text; }
			set { m_text = value; }
		}

		[Browsable(true)]
		public Color BackColor
		{
			get { return m_backColor; }
			set { m_backColor = value; }
		}

		[Browsable(true)]
		public Color ForeColor
		{
			get { return m_foreColor; }
			set { m_foreColor = value; }
		}

		#endregion
	}
}
