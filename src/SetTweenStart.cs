/*
 * Sets up an enter tween and an exit tween around a start position chosen by isMobile: entry
 * slides in from 30 units above it, and exit moves 30 units below.
 */
using UnityEngine;

public class SetTweenStart : MonoBehaviour {
    [SerializeField] private TweenPosition tweenEnter;
    [SerializeField] private TweenPosition tweenExit;
    [SerializeField] private Vector3 webStartPos;
    [SerializeField] private Vector3 mobileStartPos;

	// Use this for initialization
	void Start () {
        if(GlobalVariables.isMobile) {
            Vector3 from = mobileStartPos;

            // For example, a start y of 100 gives an enter tween from 130 to 100 and an exit tween
            // from 100 to 70; x and z are unchanged.
            from.y += 30f;
            tweenEnter.from = from;
            tweenEnter.to = mobileStartPos;

            Vector3 to = mobileStartPos;

            to.y -= 30f;
            tweenExit.from = mobileStartPos;
            tweenExit.to = to;
        } else {
            Vector3 from = webStartPos;

            from.y += 30f;
            tweenEnter.from = from;
            tweenEnter.to = webStartPos;

            Vector3 to = webStartPos;

            to.y -= 30f;
            tweenExit.from = webStartPos;
            tweenExit.to = to;
        }
	}
}
