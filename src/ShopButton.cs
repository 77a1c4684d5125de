/*
 * Shows one dice type in the shop as locked, unlocked or selected. Start reads the unlocked flags
 * from JSON in PlayerPrefs, along with the saved dice choice. Unlocking binds the click to
 * SetSelected, which sets the global dice type, resets every gathered shop button and saves the
 * choice.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour {
    [SerializeField] private GlobalVariables.DICE_TYPE diceType;
    
    private UnlockedDiceSettings diceSettings;
    private ShopButton[] buttons;

    private bool unlocked;
    public GlobalVariables.DICE_TYPE DiceType
    {
        get
        {
            return diceType;
        }
    }
    public void DeselectButton() {

        // Locked buttons keep their sprite; only unlocked ones go back to the use sprite.
        if(unlocked)
            GetComponent<UIButton> ().normalSprite = "use";
        
    } 

	// Use this for initialization
	void Start () {

        // With no saved key this reads an empty object, so every dice starts locked.
        string jsonStr = PlayerPrefs.GetString("UnlockSettings", "{}");

        diceSettings = JsonUtility.FromJson<UnlockedDiceSettings>(jsonStr);

        // Gathered once in Start, so SetSelected resets only the shop buttons that were active at
        // that moment.
        buttons = FindObjectsOfType<ShopButton>();

        if (diceSettings.unlocked [(int)diceType]) {
            UnlockDice ();
        }

        // GetInt returns 0 when nothing is saved, so dice type 0 shows as selected by default.
        if((int)diceType == PlayerPrefs.GetInt("DiceSelection")) {
            GetComponent<UIButton> ().normalSprite = "selected";
        }
	}

    public void UnlockDice() {
        unlocked = true;
        GetComponent<UIButton>().normalSprite = "use";

        // EventDelegate.Set replaces the button's existing click handlers with SetSelected.
        EventDelegate.Set(GetComponent<UIButton>().onClick, () => { SetSelected(); });

        if(GetComponentInParent<DiceForSale> ())
            GetComponentInParent <DiceForSale> ().DisableLabels ();
    }

    public void SetSelected() {
        GlobalVariables.diceType = diceType;

        foreach(var button in buttons) {
            button.DeselectButton ();
        }

        GetComponent<UIButton> ().normalSprite = "selected"; 
        PlayerPrefs.SetInt ("DiceSelection", (int)GlobalVariables.diceType);
    }
}
