/*
 * Loads the mobile scene for the game stored in LobbySelection's static gameIndex when Play is
 * clicked. On Android, the back key returns to the lobby scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MobileSceneSelect : MonoBehaviour
{
    public void OnClick_Play()
    {
        // A value outside the five games, such as INVALID_SELECTION, matches no case, so nothing
        // loads.
        switch (LobbySelection.gameIndex)
        {
            case LobbySelection.GAME_SELECT.DOUBLES:
                SceneManager.LoadScene("scDoublesMobile");
                break;

            case LobbySelection.GAME_SELECT.LUCKY:
                SceneManager.LoadScene("scLuckyDiceMobile");
                break;

            case LobbySelection.GAME_SELECT.TRIO:
                SceneManager.LoadScene("scTrioMobile");
                break;

            case LobbySelection.GAME_SELECT.UNDER_OVER:
                SceneManager.LoadScene("scUnderOverMobile");
                break;

            case LobbySelection.GAME_SELECT.P2P:
                SceneManager.LoadScene("scPhotonLobbyMobile");
                break;
        }
    }

    private void Update()
    {
        if(Application.platform == RuntimePlatform.Android)
        {
            // Unity reports the Android back button as KeyCode.Escape.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SceneManager.LoadScene("scLobby");
            }
        }
    }

}
