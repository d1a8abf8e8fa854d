// Stand-in for the Facebook SDK for Unity: FB (init, login, logout, Graph API "/me" from a local profile), FBResult, HttpMethod.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod { GET, POST, DELETE }
}

public class FBResult
{
    public FBResult(string text, string error = null) { Text = text; Error = error; }
    public string Error { get; private set; }
    public string Text { get; private set; }
    public Texture2D Texture { get; private set; }
}

public static class FB
{
    public static bool IsInitialized { get; private set; }
    public static bool IsLoggedIn { get; private set; }

    public static void Init(Action onInitComplete, Action<bool> onHideUnity = null, string authResponse = null)
    {
        IsInitialized = true;
        Debug.Log("FB.Init: initialised");
        if (onInitComplete != null) FacebookResponder.Later(onInitComplete);
    }

    public static void Login(string scope = "", Action<FBResult> callback = null)
    {
        if (!IsInitialized) { Reply(callback, new FBResult(null, "FB.Init has not been called")); return; }
        // Logs in at once, with no dialog and no network call, unlike the SDK, which asks the
        // player to log in through Facebook. The user id comes from the local profile's "id"
        // field, else it is empty.
        IsLoggedIn = true;
        string id;
        using (var p = JsonDocument.Parse(LoadProfile()))
            id = p.RootElement.TryGetProperty("id", out var e) ? e.ToString() : "";
        var scopes = (scope ?? "").Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToArray();
        Debug.Log("FB.Login(" + scope + "): logged in");
        Reply(callback, new FBResult(JsonSerializer.Serialize(new { is_logged_in = true, user_id = id, granted_scopes = scopes })));
    }

    public static void Logout()
    {
        IsLoggedIn = false;
        Debug.Log("FB.Logout: logged out");
    }

    public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback)
    {
        Debug.Log("FB.API(" + query + ", " + method + ")");
        if (!IsLoggedIn) { Reply(callback, new FBResult(null, "An active access token must be used to query information about the current user.")); return; }
        int q = query.IndexOf('?');
        string path = (q < 0 ? query : query.Substring(0, q)).TrimEnd('/');
        // Only GET of /me is answered, from the local profile. The SDK sends any Graph API path
        // and method to Facebook's servers.
        if (method != Facebook.HttpMethod.GET || path != "/me") { Reply(callback, new FBResult(null, "Unsupported request: " + method + " " + path)); return; }
        string[] fields = null;
        if (q >= 0)
            foreach (var kv in query.Substring(q + 1).Split('&'))
                if (kv.StartsWith("fields="))
                    fields = Uri.UnescapeDataString(kv.Substring(7)).Split(',').Select(f => f.Trim()).Where(f => f.Length > 0).ToArray();
        using var doc = JsonDocument.Parse(LoadProfile());
        var ms = new MemoryStream();
        using (var w = new Utf8JsonWriter(ms))
        {
            w.WriteStartObject();
            if (doc.RootElement.ValueKind == JsonValueKind.Object)
                foreach (var prop in doc.RootElement.EnumerateObject())
                    if (fields == null || fields.Contains(prop.Name)) prop.WriteTo(w);
            w.WriteEndObject();
        }
        Reply(callback, new FBResult(Encoding.UTF8.GetString(ms.ToArray())));
    }

    // The profile the stand-in answers from: the JSON file named by FB_PROFILE, else an empty object.
    static string LoadProfile()
    {
        var file = Environment.GetEnvironmentVariable("FB_PROFILE");
        return string.IsNullOrEmpty(file) ? "{}" : File.ReadAllText(file);
    }

    static void Reply(Action<FBResult> callback, FBResult result)
    {
        if (!string.IsNullOrEmpty(result.Error)) Debug.Log("FB: error " + result.Error);
        if (callback != null) FacebookResponder.Later(() => callback(result));
    }
}

// The SDK's answers come back later, as from the network: the next Update of a kept object runs them.
class FacebookResponder : MonoBehaviour
{
    static FacebookResponder instance;
    readonly Queue<Action> answers = new Queue<Action>();

    public static void Later(Action answer)
    {
        if (instance == null)
        {
            var go = new GameObject("UnityFacebookSDKPlugin");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<FacebookResponder>();
        }
        instance.answers.Enqueue(answer);
    }

    void Update()
    {
        for (int n = answers.Count; n > 0; n--) answers.Dequeue()();
    }
}
