/*
 * Applies the saved dice skin to this die: the PlayerPrefs value DiceSelection becomes
 * GlobalVariables.diceType, which picks one of the assigned materials for the renderer's first
 * material slot. Types map to materials by position, DEFAULT to materials[0] through BROWN to
 * materials[4].
 */
using UnityEngine;

public class DiceSelection : MonoBehaviour {

    [SerializeField]
    private Material[] materials;

	// Use this for initialization
	void Start () 
    {
        // materials returns a copy of the array, so the edited copy is assigned back below.
        Material[] temp = GetComponent<MeshRenderer>().materials;

        // GetInt gives 0 when the key was never saved.
        GlobalVariables.diceType = (GlobalVariables.DICE_TYPE) PlayerPrefs.GetInt("DiceSelection");

        // A value matching no case leaves the first slot with its current material.
        switch (GlobalVariables.diceType)
        {
            case GlobalVariables.DICE_TYPE.DEFAULT:
                {
                    temp[0] = materials[0];

                    break;
                }
            case GlobalVariables.DICE_TYPE.ICE_BLUE:
                {
                    temp[0] = materials[1];

                    break;
                }
            case GlobalVariables.DICE_TYPE.YELLOW:
                {
                    temp[0] = materials[2];

                    break;
                }
            case GlobalVariables.DICE_TYPE.GREEN:
                {
                    temp[0] = materials[3];

                    break;
                }
            case GlobalVariables.DICE_TYPE.BROWN:
                {
                    temp[0] = materials[4];

                    break;
                }
        }

        GetComponent<MeshRenderer>().materials = temp;

        Material[] tempMaterials = GetComponent<MeshRenderer>().materials;
	}
}
