/*
 * Exposes the lobby and current-room canvases assigned in the inspector through a static Instance
 * set in Awake, so the last instance to wake replaces any earlier one.
 */
using UnityEngine;

public class MainCanvasManager : MonoBehaviour
{
    public static MainCanvasManager Instance;

    [SerializeField]
    private LobbyCanvas _lobbyCanvas;
    [SerializeField]
    private CurrentRoomCanvas _currentRoomCanvas;

    public LobbyCanvas LobbyCanvas
    {
        get { return _lobbyCanvas; }
    }

    public CurrentRoomCanvas CurrentRoomCanvas
    {
        get { return _currentRoomCanvas; }
    }

    void Awake()
    {
        Instance = this;
    }
}
