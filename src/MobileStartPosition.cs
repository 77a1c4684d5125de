/*
 * On mobile only, Start overwrites this object's layout once with startValue, either as a position
 * or as a size. The position mode moves a UIPanel's clip-region center, or the transform when
 * there is no panel or the override is set. The size mode applies width and height to every NGUI
 * label, sprite, panel or texture it finds on the object.
 */
using UnityEngine;

public class MobileStartPosition : MonoBehaviour
{
    enum CHANGE_VALUE
    {
        POSITION,
        SIZE
    }

    [SerializeField]
    bool overrideTransformPosition;

    [SerializeField]
    CHANGE_VALUE setting;

    [SerializeField]
    Vector2 startValue;

    // Use this for initialization
    void Start()
    {
        if (GlobalVariables.isMobile)
        {
            switch (setting)
            {
                case CHANGE_VALUE.POSITION:
                    ChangePosition();
                    break;
                case CHANGE_VALUE.SIZE:
                    ChangeSize();
                    break;
            }


        }
    }

    //Change Position of the panel clip region, or of the transform.
    private void ChangePosition()
    {
        UIPanel panel = GetComponent<UIPanel>();

        // baseClipRegion x and y hold the clip center, so only the clip area moves while the
        // transform stays put.
        if (panel != null && !overrideTransformPosition)
        {
            Vector4 val = panel.baseClipRegion;

            val.x = startValue.x;
            val.y = startValue.y;

            panel.baseClipRegion = val;
        }
        else
        {
            // Converting a Vector2 gives z = 0, so the current z is copied back to keep depth
            // unchanged.
            Vector3 pos = startValue;
            pos.z = transform.localPosition.z;
            transform.localPosition = pos;
        }
    }

    //Resize objects
    private void ChangeSize()
    {
        UILabel _label = GetComponent<UILabel>();
        UISprite _sprite = GetComponent<UISprite>();
        UIPanel _panel = GetComponent<UIPanel>();
        UITexture _texture = GetComponent<UITexture>();

        // The checks are independent, so an object with both a sprite and a panel gets both
        // resized.
        if(_label != null)
        {
            // The cast truncates toward zero; for example, 120.7 becomes 120.
            _label.width = (int)startValue.x;
            _label.height = (int)startValue.y;
        }

        if (_sprite != null)
        {
            _sprite.width = (int)startValue.x;
            _sprite.height = (int)startValue.y;
        }

        if(_panel != null)
        {
            Vector4 val = _panel.baseClipRegion;

            // z and w of baseClipRegion hold the clip width and height.
            val.z = startValue.x;
            val.w = startValue.y;

            _panel.baseClipRegion = val;
        }

        if(_texture != null)
        {
            _texture.width = (int)startValue.x;
            _texture.height = (int)startValue.y;
        }
    }
}
