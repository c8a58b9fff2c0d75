/*
 * Sends a connect message from a GUI button and logs player connect and disconnect messages.
 */
using System;
using UnityEngine;

[Serializable]
public class JSUseExample : MonoBehaviour
{
    public virtual void OnGUI() {
        if (GUI.Button(new Rect(10, 70, 200, 70), "Connect")) {
            // SendMessage reaches every component on this GameObject by method name.
            this.gameObject.SendMessage("ConnectToPlaySertivce");
        }
    }
    
    public virtual void PlayerConnectd()
    {
        Debug.Log("Player Connected Event received");
    }
    
    public virtual void PlayerDisconected()
    {
        Debug.Log("Player Disconected Event received");
    }
}
