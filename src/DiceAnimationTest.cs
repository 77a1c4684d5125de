/*
 * Replays the dice clip on the assigned Animation for each AgainButton event, and
 * BackButtonClicked returns to the scTitle scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DiceAnimationTest : MonoBehaviour
{
    public Animation animDice;
    // Use this for initialization
    void Start()
    {

    }

    public void AgainButton()
    {        
        animDice.Play("CINEMA_4D_Main");
    }

    public void BackButtonClicked()
    {
        SceneManager.LoadScene("scTitle");
    }
}
