/*
 * Keeps a NoteBar's items and binds each item added through this type to that NoteBar, which also
 * copies the bar's colors onto the item.
 */
using System;
using System.Collections.Generic;

namespace CommonUtils
{
	public class NoteBarContextCollection : List<NoteBarItem>
	{
		#region Fields

		private NoteBar m_parent;

		#endregion

		#region Object model

		public NoteBar Parent
		{
			get { return m_parent; }
			internal set { m_parent = value; }
		}

		#endregion

		#region Construction

		public NoteBarContextCollection(NoteBar parent)
		{
			m_parent = parent;
		}

		private NoteBarContextCollection()
		{
		}

		#endregion

		#region Public methods

		public NoteBarItem Add(String text, NoteBar.ImageTypeEnum iconType)
		{
			NoteBarItem item = new NoteBarItem(m_parent);

			item.Text = text;
			item.IconType = iconType;

			base.Add(item);

			return item;
		}

		/// <summary>
		/// Hides List.Add: a null item is skipped, and calls made through a List&lt;NoteBarItem&gt;
		/// reference bypass this binding.
		/// </summary>
		public new void Add(NoteBarItem item)
		{
			if (item != null)
			{
				item.Parent = m_parent;

				base.Add(item);
			}
		}

		public new void AddRange(IEnumerable<NoteBarItem> collection)
		{
			foreach (NoteBarItem item in collection)
				Add(item);
		}

		#endregion
	}
}
