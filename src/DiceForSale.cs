/*
 * Describes one dice skin for sale: its type, exposed as an int, and its real-money and play-money
 * prices, which Start writes into the two price labels.
 */
using UnityEngine;

public class DiceForSale : MonoBehaviour 
{
    [SerializeField]
    private GlobalVariables.DICE_TYPE diceType;

    [SerializeField]
    private UILabel realMoneyLabel;

    [SerializeField]
    private UILabel playMoneyLabel;

    /// <summary>
    /// Public fields, so values set in the Inspector replace these defaults before Start shows
    /// them.
    /// </summary>
    public int realMoneyPrice = 150;

    public int playMoneyPrice = 600;

    public int DiceType
    {
        get
        {
            return ((int)diceType);
        }
    }

    // Use this for initialization
	void Start () 
    {
        realMoneyLabel.text = realMoneyPrice.ToString();

        playMoneyLabel.text = playMoneyPrice.ToString();
	}

    public int GetRealCost()
    {
        return realMoneyPrice;
    }

    public int GetPlayCost()
    {
        return playMoneyPrice;
    }

    /// <summary>
    /// Hides both prices by deactivating their label objects.
    /// </summary>
    public void DisableLabels()
    {
        realMoneyLabel.gameObject.SetActive(false);
        playMoneyLabel.gameObject.SetActive(false);
    }
}
