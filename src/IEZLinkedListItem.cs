/*
 * Contract for items that carry their own previous and next links in a list.
 */
using UnityEngine;

public interface IEZLinkedListItem<T>
{
	T prev { get; set; }
	T next { get; set; }
}
