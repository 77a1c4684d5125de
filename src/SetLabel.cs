/*
 * Fills one label with the user name, real balance or play balance, chosen in the inspector. Start
 * fills it once, and SetValue can be called again to refresh it.
 */
using UnityEngine;

public class SetLabel : MonoBehaviour {
	
	private enum LABEL {
		USERNAME,
		REAL_MONEY,
		PLAY_MONEY
	}
	[SerializeField] private LABEL property;
	[SerializeField] private UILabel label;
	
	// Use this for initialization
	void Start () {
		SetValue ();
	}
	
	public void SetValue()
	{
		switch (property) {
		case LABEL.USERNAME:
			label.text = GlobalVariables.userName;
			break;
		case LABEL.REAL_MONEY:
			label.text = string.Format("{0}",GlobalVariables.userRealBalance);
			break;
		case LABEL.PLAY_MONEY:
			label.text = string.Format("{0}",GlobalVariables.userBalance);
			break;
		}
	}
}
