/*
 * Labels a room entry with the local user name and P2P bet from GlobalVariables, using a uGUI Text
 * if one is assigned and an NGUI UILabel otherwise. SetRoomNameText stores the room name and shows
 * it on the Text. OnDestroy clears click listeners from the uGUI Button, or else from the NGUI
 * UIButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomListing : MonoBehaviour
{
    [SerializeField]
    private Text _rooomNameText;
    [SerializeField]
    private UILabel _buttonText;

    private Text RoomNameText
    {
        get { return _rooomNameText; }
    }

    private UILabel ButtonText
    {
        get { return _buttonText; }
    }

    public string RoomName { get; private set; }
    public bool Updated { get; set; }

    // Use this for initialization
    void Start()
    {
        // Start runs after the frame in which the object was created. If SetRoomNameText is called
        // right after instantiation, this line later overwrites that text.
        if (RoomNameText == null)
        {
            if (_buttonText != null)
            {
                _buttonText.text = GlobalVariables.userName + " : " + GlobalVariables.betAmount_P2P;
            }
        }
        else
        {
            RoomNameText.text = "name : " + GlobalVariables.userName + ", BetAmount : "+GlobalVariables.betAmount_P2P;
        }

        // Reads MainCanvasManager.Instance, so a MainCanvasManager must have run Awake first.
        GameObject _temp = MainCanvasManager.Instance.LobbyCanvas.gameObject;

        if (_temp == null)
            return;
    }

    private void OnDestroy()
    {
        Button _button = GetComponent<Button>();

        if (_button != null)
        {
            _button.onClick.RemoveAllListeners();
        }
        else
        {
            //NGUI button.
            UIButton _uibutton = GetComponent<UIButton>();
            // This branch expects a UIButton whenever there is no uGUI Button.
            _uibutton.onClick.Clear();
        }
    }

    public void SetRoomNameText(string text)
    {
        RoomName = text;
        if (RoomNameText != null)
        {
            RoomNameText.text = RoomName;
        }

    }
}
