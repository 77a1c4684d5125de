using UnityEngine;

public class ButtonManager_P2P : MonoBehaviour
{
    //Label for real and play money balance
    public UILabel lblRealBalance;
    public UILabel lblBalance;

    public void DisplayBalance()
    {
        if (GlobalVariables.isRealMoney)
        {
            lblRealBalance.text = GlobalVariables.userRealBalance.ToString();
            lblRealBalance.gameObject.SetActive(true);
        }
        else
        {
            lblBalance.text = GlobalVariables.userBalance.ToString();
            lblBalance.gameObject.SetActive(true);
        }
    }
}
