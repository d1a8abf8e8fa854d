// The device's input as the host delivers it: clicks on named controls, typing, touches, contacts between objects
// (physics is not simulated), the app sent to the background, answers to native dialogs, and what the screen shows.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Device
{
    /// <summary>The active component on the object of that name; "name 2" is the second of several with one name.</summary>
    static T Find<T>(string name) where T : Component
    {
        var parts = name.Split(' ');
        int nth = 1;
        if (parts.Length > 1 && int.TryParse(parts[parts.Length - 1], out nth)) name = name.Substring(0, name.LastIndexOf(' '));
        else nth = 1;
        return UnityEngine.Object.FindObjectsOfType<T>().Where(c => c.gameObject.name == name).Skip(nth - 1).FirstOrDefault();
    }

    static GameObject FindObject(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no active object named " + name);
    }

    /// <summary>Clicks the active button or toggle of that name; false when it does not take the click.</summary>
    public static bool Click(string name)
    {
        var button = Find<Button>(name);
        if (button != null) return button.Press();
        var toggle = Find<Toggle>(name);
        if (toggle != null) return toggle.Press();
        throw new ArgumentException("no active button or toggle named " + name);
    }

    public static void Type(string name, string text)
    {
        var field = Find<InputField>(name) ?? throw new ArgumentException("no active input field named " + name);
        field.text = text;
    }

    public static void Down(float x, float y) { Input.TouchDown(0, new Vector2(x, y)); }
    public static void Move(float x, float y) { Input.TouchMove(0, new Vector2(x, y)); }
    public static void Up() { Input.TouchUp(0); }

    /// <summary>A contact between two named objects: phase "enter", "stay" (for seconds) or "exit"; trigger or collision.</summary>
    public static void Contact(string a, string b, bool trigger, string phase, float seconds = 0f)
    {
        var ca = FindObject(a).GetComponent<Collider2D>();
        var cb = FindObject(b).GetComponent<Collider2D>();
        string message = "On" + (trigger ? "Trigger" : "Collision") + char.ToUpper(phase[0]) + phase.Substring(1) + "2D";
        if (phase != "stay") { Deliver(ca, cb, trigger, message); return; }
        for (float t = 0; t < seconds; t += Time.fixedDeltaTime)
        {
            Deliver(ca, cb, trigger, message);
            Host.Frame(Time.fixedDeltaTime);
        }
    }

    static void Deliver(Collider2D a, Collider2D b, bool trigger, string message)
    {
        Send(a, b, trigger, message);
        Send(b, a, trigger, message);
    }

    static void Send(Collider2D self, Collider2D other, bool trigger, string message)
    {
        if (self == null || other == null) return;
        object arg = other;
        if (!trigger)
        {
            Vector2 from = other.transform.position, to = self.transform.position;
            var normal = (to - from).normalized;
            var mine = self.attachedRigidbody; var theirs = other.attachedRigidbody;
            var relative = (theirs != null ? theirs.velocity : Vector2.zero) - (mine != null ? mine.velocity : Vector2.zero);
            arg = new Collision2D(other, relative, new ContactPoint2D((from + to) / 2f, normal, other, self));
        }
        self.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        var body = self.attachedRigidbody;
        if (body != null && body.gameObject != self.gameObject)
            body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
    }

    public static void Background(bool paused) { Host.ApplicationPause(paused); }

    public static bool Answer(MNDialogResult result) { return NativeDialogs.Answer(result); }

    /// <summary>The active screens (the active children of each Canvas) with their visible texts and buttons.</summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (var canvas in UnityEngine.Object.FindObjectsOfType<GameObject>().Where(g => g.name == "Canvas"))
            foreach (Transform screen in canvas.transform)
            {
                if (!screen.gameObject.activeInHierarchy) continue;
                sb.AppendLine("[" + screen.name + "]");
                var texts = screen.GetComponentsInChildren<Text>().Where(t => t.isActiveAndEnabled && t.text != "").Select(t => t.text);
                sb.AppendLine("  texts: " + string.Join(" | ", texts));
                var buttons = screen.GetComponentsInChildren<Selectable>().Select(s => s.name + (s.interactable ? "" : " (locked)"));
                sb.AppendLine("  controls: " + string.Join(", ", buttons));
            }
        return sb.ToString();
    }
}
