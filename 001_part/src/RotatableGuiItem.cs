/*
 * Draws a texture as a GUI element centred on the object's local x and y, spins it at 100 degrees
 * per second, and runs in edit mode too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RotatableGuiItem : MonoBehaviour
{
    public Texture2D texture;
    public Vector2 size = new Vector2(128, 128);
	
    private Vector2 pos = new Vector2(0, 0);
    public float angle;
	
    private Rect rect;
    private Vector2 pivot;
	
	void Start ()
	{
		UpdateSettings();
	}
	
	void UpdateSettings()
	{
		pos = new Vector2(transform.localPosition.x, transform.localPosition.y);
		
		// The rect is centred on pos, so the pivot is the same point as pos: local (200, 100) with
		// the default 128x128 size gives a rect starting at (136, 36).
		rect = new Rect(pos.x - (size.x * 0.5f), pos.y - (size.y * 0.5f), size.x, size.y);
		
		pivot = new Vector2(rect.xMin + rect.width * 0.5f, rect.yMin + rect.height * 0.5f);
	}
	
    void Update()
    {
		angle = 100.0F * Time.time;
    }
	
    void OnGUI()
    {	
 		// In the editor the rect is rebuilt on each GUI call, so moving the object shows at once.
 		if (Application.isEditor)
		{
			UpdateSettings();
		}

        // Restoring the saved matrix keeps the rotation from applying to GUI drawn later.
        Matrix4x4 backupMatrix = GUI.matrix;
        GUIUtility.RotateAroundPivot(angle, pivot);
		
        GUI.DrawTexture(rect, texture);
		
        GUI.matrix = backupMatrix;
    }
}
