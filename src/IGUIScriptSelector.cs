/*
 * Contract for drawing a script picker that returns the chosen script and can change the method
 * name through its ref argument.
 */
using UnityEngine;

public interface IGUIScriptSelector
{
	MonoBehaviour DrawScriptSelection( MonoBehaviour script, ref string method );
}
