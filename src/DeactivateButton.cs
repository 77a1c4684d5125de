/*
 * Gives UI events two ways to switch off: disable the UIButton, or deactivate the whole object.
 */
using UnityEngine;

public class DeactivateButton : MonoBehaviour {

    public void Deactivate()
    {
        GetComponent<UIButton>().isEnabled = false;
    }

    public void DeactivateGameObject()
    {
        gameObject.SetActive(false);        
    }
}
