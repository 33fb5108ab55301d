using System;
using UnityEngine;

/// <summary>
/// A dialog with a title, a text and an accept and a cancel button. A button with no text is hidden.
/// </summary>
public class Dialog : MonoBehaviour
{
	public event Action<bool> OnComplete;

	public static Dialog Create(string title, string text, string acceptText, string cancelText)
	{
		Dialog dialog = new GameObject("Dialog").AddComponent<Dialog>();
		dialog.addLabel("Title", title);
		dialog.addLabel("Text", text);
		dialog.addLabel("AcceptButton", acceptText).SetActive(acceptText != string.Empty);
		dialog.addLabel("CancelButton", cancelText).SetActive(cancelText != string.Empty);
		return dialog;
	}

	private GameObject addLabel(string labelName, string text)
	{
		GameObject label = new GameObject(labelName);
		label.transform.parent = transform;
		label.AddComponent<UILabel>().text = text;
		return label;
	}

	public void OnAcceptClicked()
	{
		close(true);
	}

	public void OnCancelClicked()
	{
		close(false);
	}

	private void close(bool accepted)
	{
		gameObject.SetActive(false);
		if (OnComplete != null)
			OnComplete(accepted);
	}
}
