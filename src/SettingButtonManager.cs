/*
 * Runs the settings screen: it shows the balance of the active currency, toggles the sound and
 * music buttons, and loads the lobby or login scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingButtonManager : MonoBehaviour {

    //Label for real and play money balance
    public UILabel lblRealBalance;
    public UILabel lblBalance;

    //Toggle button for sound and music
    public UIButton btnSound;
    public UISprite sprSound;
    
    public UIButton btnMusic;
    public UISprite sprMusic;

    void Start() {
        if(GlobalVariables.isRealMoney){
            lblRealBalance.text = GlobalVariables.userRealBalance.ToString();
            lblRealBalance.gameObject.SetActive(true);
        }else{
            lblBalance.text = GlobalVariables.userBalance.ToString();
            lblBalance.gameObject.SetActive(true);
        }
    }


    public void HomeButtonClicked(){
        SceneManager.LoadScene ("scLobby");
    }

    public void SoundButtonClicked(){
        // The toggles only swap sprites, using the current sprite name as the state; any name
        // other than On becomes On.
        if(sprSound.spriteName == "On"){
            btnSound.normalSprite = "Off";
            sprSound.spriteName = "Off";
        }else{
            btnSound.normalSprite = "On";
            sprSound.spriteName = "On";
        }
    }

    public void MusicButtonClicked(){
        if(sprMusic.spriteName == "On"){
            btnMusic.normalSprite = "Off";
            sprMusic.spriteName = "Off";
        }else{
            btnMusic.normalSprite = "On";
            sprMusic.spriteName = "On";
        }
    }

    public void LogOutButtonClicked(){
        SceneManager.LoadScene ("scPhotonLogin");
    }

    // Update is called once per frame
    void Update () {
        // Android's back key returns to the lobby, the same as the home button.
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            HomeButtonClicked();
        }
    }
}
