using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the result of a two-player round and handles the rematch and leave choices after it.
/// </summary>
public class ResultManager : MonoBehaviour
{
    [SerializeField] private float drawScreenTimer = 2.0f;

    private PanelManager panelManager;

    private bool rematch;
    private bool opponentRematch;
    private bool opponentLeaving;

    void Awake()
    {
        panelManager = FindObjectOfType<PanelManager>();
    }

    public void ResultView(bool isWin, bool isDraw, string betAmount)
    {
        if (isDraw)
        {
            StartCoroutine(ReRoll());
        }
        else if (isWin)
        {
            // The pot is both stakes; this player's own stake was taken on entering the match.
            if (GlobalVariables.isRealMoney)
                GlobalVariables.userRealBalance += int.Parse(betAmount) * 2;
            else
                GlobalVariables.userBalance += float.Parse(betAmount) * 2;

            panelManager.SetActivePanel(PanelManager.PANEL.WIN_PANEL, true);
        }
        else
        {
            panelManager.SetActivePanel(PanelManager.PANEL.LOSE_PANEL, true);
        }
    }

    IEnumerator ReRoll()
    {
        panelManager.SetActivePanel(PanelManager.PANEL.DRAW_PANEL, true);

        yield return new WaitForSeconds(drawScreenTimer);

        panelManager.SetActivePanel(PanelManager.PANEL.DRAW_PANEL, false);

        PlayerManagement.Instance.StartAutoRollTimer();
    }

    public void OnClickRematch()
    {
        float stake = float.Parse(PlayerNetwork.Instance.betAmount);

        if ((GlobalVariables.isRealMoney && GlobalVariables.userRealBalance < stake) || (!GlobalVariables.isRealMoney && GlobalVariables.userBalance < stake))
        {
            panelManager.SetActivePanel(PanelManager.PANEL.INSUFFICIENT_FUNDS, true);
            return;
        }

        rematch = true;
        PlayerNetwork.Instance.NotifyRematch();
        StartRematch();
    }

    public void OnClickLeave()
    {
        PlayerNetwork.Instance.NotifyLeaveMatch();
        PlayerManagement.Instance.LeavingGame = true;

        PhotonNetwork.LeaveRoom(true);
        SceneManager.LoadScene("scPhotonLobbyMobile");
    }

    public void OpponentResponded(bool _rematch)
    {
        opponentRematch = _rematch;
        StartRematch();
    }

    /// <summary>
    /// Once both have asked, the master loads the match again; PlayerNetwork brings the other client
    /// along, and the stake is taken again on entry.
    /// </summary>
    private void StartRematch()
    {
        if (rematch && opponentRematch && PhotonNetwork.isMasterClient)
        {
            PhotonNetwork.LoadLevel("scNetworkGame");
        }
    }

    public void SetOpponentLeaving(bool _leaving)
    {
        opponentLeaving = _leaving;
        panelManager.SetActivePanel(PanelManager.PANEL.OPPONENT_LEFT, _leaving);
    }

    public bool IsOpponentLeaving()
    {
        return opponentLeaving;
    }
}
