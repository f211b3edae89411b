// Stand-in for the native alert and web-view plug-in: prints the alert or the address; the host
// answers an alert by raising alertButtonClickedEvent with the button's text.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showAlert(string title, string message, string positiveButton)
	{
		Debug.Log("[alert] " + title + ": " + message + " [" + positiveButton + "]");
	}

	public static void showAlert(string title, string message, string positiveButton, string negativeButton)
	{
		Debug.Log("[alert] " + title + ": " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}

	public static void showWebView(string url)
	{
		Debug.Log("[webview] " + url);
	}
}

public static class EtceteraAndroidManager
{
	public static event System.Action<string> alertButtonClickedEvent;

	/// <summary>A fresh app (Engine.Reset) has no one waiting for an answer.</summary>
	internal static void Forget() { alertButtonClickedEvent = null; }

	/// <summary>The device's answer: the text of the button the player pressed.</summary>
	public static void AnswerAlert(string buttonText)
	{
		Debug.Log("[alert] answered " + buttonText);
		if (alertButtonClickedEvent != null) alertButtonClickedEvent(buttonText);
	}
}
