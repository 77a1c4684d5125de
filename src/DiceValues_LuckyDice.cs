using UnityEngine;

/// <summary>
/// Settles a lucky dice round: the stake leaves the balance of the active currency, and a total
/// equal to the chosen number pays the stake times the payout.
/// </summary>
public class DiceValues_LuckyDice : MonoBehaviour
{
    public int diceNum;

    private int paid;

    public void CalculateValue(int sum)
    {
        diceNum = GlobalVariables.diceNumber;

        paid = sum == diceNum ? GlobalVariables.betAmount * GlobalVariables.payoutValue : 0;

        if (GlobalVariables.isRealMoney)
            GlobalVariables.userRealBalance += paid - GlobalVariables.betAmount;
        else
            GlobalVariables.userBalance += paid - GlobalVariables.betAmount;
    }

    public int result()
    {
        return paid;
    }
}
