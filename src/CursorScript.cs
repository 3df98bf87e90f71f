/*
 * At scene start, either shows the cursor with the given texture, hotspot and mode, or hides the
 * cursor when cursorOn is cleared.
 */
using UnityEngine;

public class CursorScript : MonoBehaviour
{
    public Texture2D cursorTexture;
    public CursorMode cursorMode;
    public Vector2 hotSpot = Vector2.zero;
    public bool cursorOn = true;
    
    // Start is called before the first frame update
    void Start()
    {
        if (cursorOn)
        {
            Cursor.visible = true;
            Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
        }
        else
        {
            Cursor.visible = false;
        }
    }

}
