using UnityEngine;

/// <summary>
/// The bet screen shown before a two-player round, with the bet and the pot.
/// </summary>
public class BettingScreen : MonoBehaviour
{
    [SerializeField] private GameObject bettingScreen;
    [SerializeField] private UILabel betLabel;
    [SerializeField] private UILabel potLabel;

    public void TurnOnBettingScreen(string _bet, string _pot)
    {
        betLabel.text = _bet;
        potLabel.text = _pot;
        bettingScreen.SetActive(true);
    }

    public void TurnOffBettingScreen()
    {
        bettingScreen.SetActive(false);
    }
}
