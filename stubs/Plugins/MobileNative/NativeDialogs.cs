// Stand-in only, not the Mobile Native SDK's API: the host's side of the native popups (the player's answer).
using System.Collections.Generic;
using UnityEngine;

public abstract class NativePopup
{
    public string Title { get; private set; }
    public string Message { get; private set; }
    public string[] Buttons { get; private set; }

    protected NativePopup(string title, string message, params string[] buttons) { Title = title; Message = message; Buttons = buttons; }

    protected void Show()
    {
        NativeDialogs.pending.Add(this);
        Debug.Log(string.Format("Native popup {0} \"{1}\": {2} [{3}]", GetType().Name, Title, Message, string.Join(" | ", Buttons)));
    }

    protected internal abstract void Complete(MNDialogResult result);
}

public static class NativeDialogs
{
    internal static readonly List<NativePopup> pending = new List<NativePopup>();

    // The popups shown and not yet answered, oldest first; the last one is on top.
    public static IReadOnlyList<NativePopup> Pending { get { return pending; } }

    // Answers the popup on top (the last shown) and completes it; false when none is open.
    public static bool Answer(MNDialogResult result)
    {
        if (pending.Count == 0) return false;
        var popup = pending[pending.Count - 1];
        pending.RemoveAt(pending.Count - 1);
        Debug.Log(string.Format("Native popup \"{0}\" answered {1}", popup.Title, result));
        popup.Complete(result);
        return true;
    }
}
