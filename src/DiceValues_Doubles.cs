using UnityEngine;

/// <summary>
/// Settles a doubles round: the stake leaves the balance of the active currency, and a winning
/// double pays the stake times the payout.
/// </summary>
public class DiceValues_Doubles : MonoBehaviour
{
    private int paid;

    public void CalculateValue(int sum, int randomA, int randomB)
    {
        // The rule Player_Doubles applies: with 0 chosen a double under 7 wins, otherwise a double
        // over 7.
        bool isWin = randomA == randomB && (GlobalVariables.diceNumber_Doubles == 0 ? sum < 7 : sum > 7);

        paid = isWin ? GlobalVariables.betAmount_Doubles * GlobalVariables.puyoutValue_Doubles : 0;

        if (GlobalVariables.isRealMoney)
            GlobalVariables.userRealBalance += paid - GlobalVariables.betAmount_Doubles;
        else
            GlobalVariables.userBalance += paid - GlobalVariables.betAmount_Doubles;
    }

    public int result()
    {
        return paid;
    }
}
