// Stand-in for Mobile Native popups (Stan's Assets): rate-us, dialog and message popups. Each is printed when
// shown and stays open until the host answers it through NativeDialogs.Answer.
using System;
using UnityEngine;

public class MobileNativeRateUs : NativePopup
{
    string appleId, androidAppUrl;
    public event Action<MNDialogResult> OnComplete;

    public MobileNativeRateUs(string title, string message, string yes, string later, string no)
        : base(title, message, yes, later, no) { }

    public void SetAppleId(string id) { appleId = id; }
    public void SetAndroidAppUrl(string url) { androidAppUrl = url; }
    public void Start() { Show(); }

    protected internal override void Complete(MNDialogResult result)
    {
        // Rating sends the player to the store page of this platform (Android build).
        if (result == MNDialogResult.RATED && !string.IsNullOrEmpty(androidAppUrl)) Application.OpenURL(androidAppUrl);
        if (OnComplete != null) OnComplete(result);
    }
}

public class MobileNativeDialog : NativePopup
{
    public event Action<MNDialogResult> OnComplete;

    public MobileNativeDialog(string title, string message) : this(title, message, "Yes", "No") { }
    public MobileNativeDialog(string title, string message, string yes, string no) : base(title, message, yes, no) { Show(); }

    protected internal override void Complete(MNDialogResult result) { if (OnComplete != null) OnComplete(result); }
}

public class MobileNativeMessage : NativePopup
{
    public event Action OnComplete;

    public MobileNativeMessage(string title, string message) : this(title, message, "Ok") { }
    public MobileNativeMessage(string title, string message, string ok) : base(title, message, ok) { Show(); }

    protected internal override void Complete(MNDialogResult result) { if (OnComplete != null) OnComplete(); }
}
