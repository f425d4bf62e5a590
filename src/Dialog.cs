/*
 * Shows one modal message through the attached UIPopUp. ShowDialog stores the text and optional
 * callbacks, then opens the popup. Either button runs its callback, if set, and then hides the
 * popup.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(UIPopUp))]
public class Dialog : Singleton<Dialog>
{
	public UILabel txtContent;

	public Action AcceptCallback;
	public Action CancelCallback;
	private UIPopUp Popup;

	void Awake ()
	{
		Instance = this;
		Popup = GetComponent<UIPopUp>();
		// Starts hidden; ShowPopup activates it again when a dialog is shown.
		gameObject.SetActive (false);
	}

	void Setup (string content, Action acceptCallback = null, Action cancelCallback = null)
	{
		txtContent.text = content;
		AcceptCallback = acceptCallback;
		CancelCallback = cancelCallback;
	}

	public void ShowDialog (string content, Action acceptCallback = null, Action cancelCallback = null)
	{
		Setup (content, acceptCallback, cancelCallback);
		Popup.ShowPopup ();
	}

	public void BtnAccept_Clicked ()
	{
		if (AcceptCallback != null) {
			AcceptCallback ();
		}
		Popup.HidePopup ();
	}

	public void BtnCancel_Clicked ()
	{
		if (CancelCallback != null) {
			CancelCallback ();
		}
		Popup.HidePopup ();
	}
}
