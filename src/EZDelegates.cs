/*
 * Callback signatures for keyboard commits, pointer input, value changes and drags; pointer data
 * is passed by reference.
 */
using UnityEngine;

public delegate void EZKeyboardCommitDelegate( IKeyFocusable control );

public delegate void EZInputDelegate( ref POINTER_INFO ptr );

public delegate void EZValueChangedDelegate( IUIObject obj );

public delegate void EZDragDelegate( IUIObject obj, ref POINTER_INFO ptr );
