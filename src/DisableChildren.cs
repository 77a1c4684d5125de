using UnityEngine;

/// <summary>
/// Sits on one die; its children are the faces.
/// </summary>
public class DisableChildren : MonoBehaviour
{
    public void DeactivateChildren()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }
}
