// Stand-ins for the Android native plugin and the play service sign-in (no device here): they show
// nothing, they say what they were asked.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern) =>
        Debug.Log($"Share \"{caption}\": {message} with a {texture.width}x{texture.height} image");
}

public enum AN_PlusBtnSize
{
    SIZE_STANDARD
}

public enum AN_PlusBtnAnnotation
{
    ANNOTATION_BUBBLE
}

public class AN_PlusButton
{
    // The buttons on the device's screen.
    public static readonly List<AN_PlusButton> shown = new List<AN_PlusButton>();

    private readonly string url;
    private TextAnchor gravity;

    public AN_PlusButton(string url, AN_PlusBtnSize size, AN_PlusBtnAnnotation annotation) => this.url = url;

    public event Action ButtonClicked;

    public void SetGravity(TextAnchor anchor) => gravity = anchor;

    public void Show()
    {
        shown.Add(this);
        Debug.Log($"+1 button for {url} shown at {gravity}");
    }

    // The device's user taps the button.
    public void Tap() => ButtonClicked?.Invoke();
}

public static class AN_PlusButtonProxy
{
    public static void show(int id) => Debug.Log("+1 proxy button " + id + " shown");

    public static void hide(int id) => Debug.Log("+1 proxy button " + id + " hidden");
}

public class AndroidMessage
{
    public static AndroidMessage Create(string title, string message)
    {
        Debug.Log(title + ": " + message);
        return new AndroidMessage();
    }
}

// Takes the sign-in request that JSUseExample sends to its own object and answers it as connected.
public class PlayServiceConnection : MonoBehaviour
{
    private void ConnectToPlaySertivce()
    {
        Debug.Log("Signing in to the play service");
        gameObject.SendMessage("PlayerConnectd");
    }
}
