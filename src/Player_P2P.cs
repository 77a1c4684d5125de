/*
 * Shows a win or a lose panel; Win and Lose each activate one.
 */
using UnityEngine;

public class Player_P2P : MonoBehaviour {

	public GameObject winPanel, losePanel;
	public UILabel winMoney, loseMoney;



	void Win() {
		
		winPanel.SetActive (true);
	}

	void Lose() {
		losePanel.SetActive (true);
	}
}
