/*
 * While the pointer is over this object's collider, the system cursor is hidden and OnGUI draws a
 * 16 by 16 texture at the mouse. The texture is loaded from the Hand resource if none is assigned.
 */
using UnityEngine;

public class MousePointer : MonoBehaviour {
    // Public
    public Texture2D cursorImage;
    // Private
    bool showCursor;
    int cursorWidth = 16;
    int cursorHeight = 16;
    string defaultResource = "Hand";
    // Use this for initialization
    void Start () {
        if (!cursorImage)
        {
            cursorImage = (Texture2D)Resources.Load(defaultResource);
        Debug.Log(cursorImage);
                    }
    }

    void OnMouseEnter () {
        Debug.Log("Entered");
        Screen.showCursor = false;
        showCursor = true;
    }

    void OnGUI () {
        if (showCursor)
        {
            // Mouse y counts from the bottom of the screen and GUI y from the top, so it is
            // flipped: mouse y 100 on a 600-high screen draws at 500.
            GUI.DrawTexture(new Rect(Input.mousePosition.x, Screen.height - Input.mousePosition.y, cursorWidth, cursorHeight), cursorImage);
        }
    }

    void OnMouseExit () {
        Debug.Log("Left");
        showCursor = false;
        Screen.showCursor = true;
    }
}
