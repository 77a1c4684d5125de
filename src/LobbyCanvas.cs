using UnityEngine;

public class LobbyCanvas : MonoBehaviour
{
    /// <summary>
    /// Brings the lobby canvas back in front, as OnJoinedRoom does for the room canvas.
    /// </summary>
    public void JoinRoomFailed()
    {
        transform.SetAsLastSibling();
    }
}
