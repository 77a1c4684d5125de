/*
 * Shows and hides panels stored in an inspector array, indexed by the PANEL enum. DisplayTimer
 * shows a panel for a fixed delay and keeps GlobalVariables.searchingP2P true until a coroutine
 * hides it again.
 */
using UnityEngine;

public class PanelManager : MonoBehaviour
{
    public enum PANEL
    {
        BUTTONROLL_MASTER,
        BUTTONROLL_GUEST,

        WIN_PANEL,
        LOSE_PANEL,

        FINAL_ROUND,
        SEARCHING_FOR_PLAYERS,

        DRAW_PANEL,
        INSUFFICIENT_FUNDS,

        RESULTS_PANEL_PAUSE,
        OPPONENT_LEFT,
    }

    [SerializeField]
    private GameObject[] Panels;

    /// <summary>
    /// Controls the panel activation states.
    /// </summary>
    public void SetActivePanel(PANEL _index, bool _active)
    {
        // The null check covers empty slots only. The array still needs an entry for every enum
        // value up to the one passed, in enum order.
        if (Panels[(int)_index] != null)
        {
            Panels[(int)_index].SetActive(_active);
            return;
        }
        else
        {
            Debug.LogWarning("Panel " + _index + " is not set");
            return;
        }
    }

    public void DisplayTimer(PANEL _index, float _delay)
    {
        Panels[(int)_index].SetActive(true);
        GlobalVariables.searchingP2P = true;
        // Each call runs its own timer, so with overlapping calls the first to finish hides the
        // panel and clears the flag.
        StartCoroutine(Timer(_index, _delay));
    }

    System.Collections.IEnumerator Timer(PANEL _index, float _delay)
    {
        // WaitForSeconds uses scaled time, so the delay stretches or pauses with Time.timeScale.
        yield return new WaitForSeconds(_delay);
        Panels[(int)_index].SetActive(false);
        GlobalVariables.searchingP2P = false;
    }

}
