/*
 * Contract for a control that exposes a boolean on/off value and a settable name.
 */
using UnityEngine;

public interface IRadioButton {

	bool Value { get; set; }

	string name { get; set; }

}
