/*
 * Bundles on-screen keyboard settings: the keyboard type, the autocorrect, multiline, secure and
 * alert flags, and an integer insert value.
 */
using UnityEngine;

public struct KEYBOARD_INFO
{
	public TouchScreenKeyboardType type;
	public bool autoCorrect;
	public bool multiline;
	public bool secure;
	public bool alert;
	public int  insert;
};
