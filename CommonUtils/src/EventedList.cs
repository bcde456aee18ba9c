/*
 * Wraps List<T> so Add and Remove raise events: ItemAdded fires after the item is stored, and
 * ItemRemoved fires before removal and only if the item is present. Both members hide the base
 * ones with new, so calls made through a List<T> reference raise no events.
 */
using System.Collections.Generic;

namespace CommonUtils
{
	public class EventedList<T>: List<T>
	{
		public delegate void EventedListItemHandler(T item);

		public event EventedListItemHandler ItemAdded;
		public event EventedListItemHandler ItemRemoved;

		public EventedList(int count): base(count)
		{
		}

		public new void Add(T item)
		{
			base.Add(item);
			EventedListItemHandler evAdd = ItemAdded;
			if (evAdd != null)
			{
				evAdd(item);
			}
		}

		public new bool Remove(T item)
		{
			EventedListItemHandler evRemove = ItemRemoved;
			if (evRemove != null && Contains(item))
			{
				evRemove(item);
			}
			return base.Remove(item);
		}
	}
}
