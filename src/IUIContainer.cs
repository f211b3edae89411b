/*
 * Contract for a UI object that keeps two separate sets of game objects, children and subjects,
 * each with its own add and remove.
 */
using UnityEngine;

public interface IUIContainer : IUIObject
{
	void AddChild( GameObject go );
	void RemoveChild( GameObject go );

	void AddSubject( GameObject go );
	void RemoveSubject( GameObject go );
}
