/*
 * Each time the object is enabled, resets every UITweener on it to its start. Only when none is
 * present does it play a UIPlayTween forward instead.
 */
using UnityEngine;

public class PlayTweenOnEnable : MonoBehaviour
{
    void OnEnable()
    {
        if(GetComponent<UITweener>() != null)
        {
            UITweener[] _tween = GetComponents<UITweener>();

            foreach (UITweener tween in _tween)
            {
                tween.ResetToBeginning();
            }
        }
        else if(GetComponent<UIPlayTween>() != null)
        {
            //Play tween on enable.
            GetComponent<UIPlayTween>().Play(true);
        }
    }
}
