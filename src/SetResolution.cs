/*
 * Measures the screen's width-to-height ratio in Awake; in Start, it sets a different orthographic
 * size on the camera named Camera for very tall screens.
 */
using UnityEngine;

public class SetResolution : MonoBehaviour {

    private float ratio;
    private Camera cam;
    private GUIStyle style;
    private int w, h;

    void Awake(){
        w = Screen.width;
        h = Screen.height;

        ratio = (float)w / (float)h ;

        style = new GUIStyle ();
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 4 / 100;
        style.normal.textColor = Color.cyan;
    }


	// Use this for initialization
	void Start () {
        cam = GameObject.Find("Camera").GetComponent<Camera>();

        // For example, 720 by 1600 gives 0.45 and takes this branch, while 1080 by 1920 gives
        // 0.5625 and keeps the scene's size.
        if(ratio < 0.5f){
            cam.orthographicSize = 1.22f;
        }
    }
}
