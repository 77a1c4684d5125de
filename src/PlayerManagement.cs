/*
 * Runs the local client's side of a two-player dice match over Photon. Awake caches the sibling
 * dice, result and betting components, hides the other side's roll button and deducts the stake
 * from the balance. Start fills the name labels and launches the turn coroutine. That coroutine
 * shows the bet screen on a fresh round and waits for the opponent to finish loading. It then
 * announces whose turn it is, enables this client's roll button only on its own turn, and hands
 * off to the dice manager's auto-roll timer. Most other members forward calls to the panel, dice
 * and result components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerManagement : MonoBehaviour
{
    /// <summary>
    /// Set in Awake so other scripts reach the scene's instance; a later Awake replaces it.
    /// </summary>
    public static PlayerManagement Instance;

    public Text roomTitle;

    /// <summary>
    /// DisplayDiceResult animates only one of these, chosen by whether the second value is null.
    /// </summary>
    public UILabel DiceResultP1, DiceResultP2;
    [SerializeField]
    private UILabel playerTurnText;

    [SerializeField]
    private GameObject diceClient;

    /// <summary>
    /// Four name slots: on either client, Start puts the master's name in 0 and 1 and the guest's
    /// name in 2 and 3.
    /// </summary>
    [SerializeField] private UILabel[] playerNames;

    //Animations
    [SerializeField] private UIPlayTween openBetScreen;
    [SerializeField] private UIPlayTween closeBetScreen;
    
    [SerializeField] private UIPlayTween openPlayerTurnScreen;
    [SerializeField] private UIPlayTween closePlayerTurnScreen;

    [SerializeField] private UIPlayTween openPlayerTurnBar;
    [SerializeField] private UIPlayTween closePlayerTurnBar;

    /// <summary>
    /// Seconds the bet screen and the turn banner stay up before the coroutine moves on.
    /// </summary>
    [SerializeField] private float resultScreenTimer = 2.0f;

    [SerializeField] private GameObject scoreTweenPanel;

    private bool leavingGame = false;
    

    public bool LeavingGame
    {
        get { return leavingGame; }
        set { leavingGame = value; }
    }

    private PanelManager panelManager;
    /// <summary>
    /// Captured once in Awake, so it keeps the original role after a guest is promoted to master
    /// when the other player leaves; the solo turn checks rely on it.
    /// </summary>
    private bool startedAsMaster;

    /// <summary>
    /// When true, the next turn sequence skips the bet screen.
    /// </summary>
    private bool reRoll;

    public bool StartedAsMaster
    {
        get { return startedAsMaster; }
    }
    
    private DiceManagerPvP diceManager;
    private ResultManager resultsManager;
    private BettingScreen betScreen;

    /// <summary>
    /// Starts true and is cleared through OpponentLoading; the bet-screen wait loop polls it.
    /// </summary>
    private bool opponentLoading = true;

    public bool OpponentRolled
    {
        get { return diceManager.OpponentRolled; }
        set { diceManager.OpponentRolled = value; }
    }

    public bool OpponentLoading
    {
        set { opponentLoading = value; }
    }

    void Awake()
    {
        Instance = this;
        panelManager = FindObjectOfType<PanelManager>();
        startedAsMaster = PhotonNetwork.isMasterClient;
        
        if (roomTitle != null)
        {
            roomTitle.text = PlayerNetwork.Instance.roomTitle;
        }

        if (PhotonNetwork.isMasterClient)
        {
            panelManager.SetActivePanel(PanelManager.PANEL.BUTTONROLL_GUEST, false);
        }
        else
        {
            panelManager.SetActivePanel(PanelManager.PANEL.BUTTONROLL_MASTER, false);
        }
        
        // The stake is parsed as int for real money and as float otherwise; a non-numeric
        // betAmount throws FormatException here and stops the rest of Awake.
        if (GlobalVariables.isRealMoney)
            GlobalVariables.userRealBalance = GlobalVariables.userRealBalance - int.Parse(PlayerNetwork.Instance.betAmount);
        else
            GlobalVariables.userBalance = GlobalVariables.userBalance - float.Parse(PlayerNetwork.Instance.betAmount);

        // These lookups use GetComponent, so the dice, result and betting components must sit on
        // this same GameObject.
        diceManager = GetComponent<DiceManagerPvP>();
        resultsManager = GetComponent<ResultManager>();
        betScreen = GetComponent<BettingScreen>();
    }

    void Start()
    {
        if (PhotonNetwork.isMasterClient)
        {
            playerNames[0].text = GlobalVariables.userName;
            playerNames[1].text = GlobalVariables.userName;
            // Reads otherPlayers[0], so the opponent must be in the room when Start runs; an empty
            // array throws IndexOutOfRangeException.
            playerNames[2].text = PhotonNetwork.otherPlayers[0].NickName;
            playerNames[3].text = PhotonNetwork.otherPlayers[0].NickName;

        }
        else
        {
            playerNames[0].text = PhotonNetwork.otherPlayers[0].NickName;
            playerNames[1].text = PhotonNetwork.otherPlayers[0].NickName;
            playerNames[2].text = GlobalVariables.userName;
            playerNames[3].text = GlobalVariables.userName;
            
        }
        ChangePlayerTurnText();

        StartAutoRollTimer();
    }

    public void StartAutoRollTimer()
    {
        StartCoroutine(TurnOnPlayerTurnText());
    }

    /// <summary>
    /// True only for a client that joined as guest, is now master and is alone in the room, which
    /// is the case after the opponent left.
    /// </summary>
    public bool PlayerTwoBecameMaster()
    {
        return !startedAsMaster && PhotonNetwork.isMasterClient && PhotonNetwork.playerList.Length < 2;
    }

    void ActivateRollButton()
    {
        if (PhotonNetwork.isMasterClient)
        {
            panelManager.SetActivePanel(PanelManager.PANEL.BUTTONROLL_MASTER, true);
        }
        else
        {
            panelManager.SetActivePanel(PanelManager.PANEL.BUTTONROLL_GUEST, true);
        }
        
    }

    public void DeactivateButton()
    {
        panelManager.SetActivePanel(PanelManager.PANEL.BUTTONROLL_MASTER, false);
        panelManager.SetActivePanel(PanelManager.PANEL.BUTTONROLL_GUEST, false);
    }

    private IEnumerator TurnOnPlayerTurnText()
    {
        // The bet screen appears only on turn 0 of a fresh round, and reRoll skips it after a
        // draw. The pot is twice the stake, so a stake of 50 shows a pot of 100.
        if (PlayerNetwork.Instance.user_turn == 0 && !reRoll)
        {

            int totalPot = GlobalVariables.betAmount_P2P * 2;
            betScreen.TurnOnBettingScreen(GlobalVariables.betAmount_P2P.ToString(), totalPot.ToString());

            openBetScreen.Play(true);

            yield return new WaitForSeconds(resultScreenTimer);

            PlayerNetwork.Instance.NotifyReady();

            // Waits one frame at a time until the opponent reports it has loaded, or until it
            // leaves the room so the wait cannot hang.
            while (opponentLoading && PhotonNetwork.playerList.Length > 1)
            {
                yield return null;
            }

            closeBetScreen.Play(true);

            yield return new WaitForSeconds(0.5f);
        }

        betScreen.TurnOffBettingScreen();
        
        ChangePlayerTurnText();
        
        playerTurnText.gameObject.SetActive(true);
        
        openPlayerTurnScreen.Play(true);
        openPlayerTurnBar.Play(true);
        
        yield return new WaitForSeconds(resultScreenTimer);
        
        // While connected, the live master role decides: the master moves on turn 0 and the guest
        // on turn 1. When alone, the role held at Awake decides, because a promoted guest is
        // master but still owns turn 1.
        bool opponentDisconnected = PhotonNetwork.playerList.Length < 2;

        bool playerOneTurn = PhotonNetwork.isMasterClient && PlayerNetwork.Instance.user_turn == 0 &&
                             !opponentDisconnected;
        
        bool playerTwoTurn = !PhotonNetwork.isMasterClient && PlayerNetwork.Instance.user_turn == 1 &&
                             !opponentDisconnected;

        bool playerOneTurnSolo = startedAsMaster && PlayerNetwork.Instance.user_turn == 0 && opponentDisconnected;
        bool playerTwoTurnSolo = !startedAsMaster && PlayerNetwork.Instance.user_turn == 1 && opponentDisconnected;

        if (playerOneTurn || playerTwoTurn || playerOneTurnSolo || playerTwoTurnSolo)
        {
            closePlayerTurnScreen.Play(true);
            closePlayerTurnBar.Play(true);
            
            yield return new WaitForSeconds(1.0f);
            playerTurnText.gameObject.SetActive(false);
            
            ActivateRollButton();
        }
        else
        {
            // Not this client's turn: both roll buttons are hidden and the turn banner stays up.
            yield return new WaitForSeconds(1.0f);
            DeactivateButton();
        }
        
        // Runs after both branches, so the dice manager's timer starts whoever's turn it is.
        StartCoroutine(diceManager.AutoRollTimer());
    }

    public void DisplayDiceResult(string a, string b)
    {
        // A null second value marks the first player's result, so only P1's label animates and
        // P2's text is set to null as well.
        if (b == null)
            DiceResultP1.GetComponent<TweenScale>().PlayForward();
        else
            DiceResultP2.GetComponent<TweenScale>().PlayForward();
        DiceResultP1.text = a;
        DiceResultP2.text = b;
    }

    public void ChangePlayerTurnText()
    {
        // An original master left alone is still master, so masterTurn covers it. A promoted guest
        // is master too, so it is left out of masterTurn and needs the extra solo check for turn 1.
        bool opponentDisconnected = PhotonNetwork.playerList.Length < 2;
        
        bool masterTurn = PhotonNetwork.isMasterClient && PlayerNetwork.Instance.user_turn == 0 && !PlayerTwoBecameMaster();
            
        bool guestTurn = !PhotonNetwork.isMasterClient && PlayerNetwork.Instance.user_turn == 1;
        
        bool playerTwoTurnSolo = !startedAsMaster && PlayerNetwork.Instance.user_turn == 1 && opponentDisconnected;

        if (masterTurn || guestTurn || playerTwoTurnSolo)
        {
            playerTurnText.text = "Your Turn";
        }
        else
        {
            playerTurnText.text = "Opponent's Turn";
        }
    }

    public void TurnOffPlayerTurnText()
    {
        closePlayerTurnScreen.Play(true);
        closePlayerTurnBar.Play(true);
    }

    public void ResultView(bool isWin, bool isDraw, string betAmount)
    {
        // Must be set before the next turn sequence starts, because TurnOnPlayerTurnText reads
        // reRoll at its very start.
        reRoll = isDraw;
        
        
        resultsManager.ResultView(isWin, isDraw, betAmount);
    }

    public void DeactivateRolled()
    {
        diceManager.DeactivateRolled();
    }

    public void SetOpponentLeaving(bool _waiting)
    {
        resultsManager.SetOpponentLeaving(_waiting);
    }

    public bool IsOpponentLeaving()
    {
        return resultsManager.IsOpponentLeaving();
    }

    public void SetFinalRound()
    {
        panelManager.SetActivePanel(PanelManager.PANEL.FINAL_ROUND, true);
    }

    public void ResetFinalRound()
    {
        panelManager.SetActivePanel(PanelManager.PANEL.FINAL_ROUND, false);
        // Also clears the shared final-round flag, not just the panel.
        PlayerNetwork.Instance.finalRound = false;
    }

    public void RollDiceClient(int _randomA, int _randomB)
    {
        diceClient.SetActive(true);
        // The dice client is activated before RollDice is called on its DiceMovementClient, and
        // the two values are passed through unchanged.
        diceClient.GetComponent<DiceMovementClient>().RollDice(_randomA, _randomB);
    }

    public void SetOpponentRematch(bool _rematch)
    {
        resultsManager.OpponentResponded(_rematch);
    }

    public void DeactivatePlayerTurnText()
    {
        ChangePlayerTurnText();
        
        playerTurnText.gameObject.SetActive(false);
    }

    public void ActivateScoreTween(int _score)
    {
        // Writes the score into the first UILabel found under the panel, then shows the panel.
        scoreTweenPanel.GetComponentInChildren<UILabel>().text = _score.ToString();
        scoreTweenPanel.SetActive(true);
    }
}
