// Replacement for the native dialog plugin: a yes/no dialog that stays open until the host answers it
using System;
using UnityEngine;

public enum MNDialogResult { YES, NO }

public class MobileNativeDialog
{
	// The open dialog, or null.
	public static MobileNativeDialog Current { get; private set; }

	public event Action<MNDialogResult> OnComplete;

	public MobileNativeDialog(string title, string message, string yes, string no)
	{
		Debug.Log("Dialog \"" + title + "\": " + message + " [" + yes + "] [" + no + "]");
		Current = this;
	}

	// For the host: closes the dialog with the given button.
	public void Answer(MNDialogResult result)
	{
		Current = null;
		if (OnComplete != null)
			OnComplete(result);
	}
}
