/*
 * Forwards a named message, "OnClick" by default, to components on this GameObject.
 */
using UnityEngine;

public class Messenger : MonoBehaviour
{
    public void SendMessageEvent(string _message = "OnClick")
    {
        SendMessage(_message);
    }
}
