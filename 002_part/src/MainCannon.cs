using UnityEngine;

[System.Serializable]
public class MainCannon : MonoBehaviour
{
	public float reloadTime = 1.5f;
	public GUITexture guiItem; // bar that shows reload progress
	public Rigidbody body;
	public Rigidbody projectile;
	public GUIStyle style;
	private float lastTime;
	private float GUIWidth;
		
	void Awake()
	{
		// The full bar width is read once here. Update then sets xMax as xMin plus this width
		// times the fraction.
		GUIWidth = guiItem.pixelInset.width;
	}
		
	void OnCollisionEnter(Collision collision)
	{
		Physics.IgnoreCollision(projectile.collider, collider);
	}
		
	void Update()
	{
		//Fire when the button is pressed
		if(Input.GetButtonDown("Fire1"))
		{
			FireCannon();
		}
			
		//Update GUI
		float time = Time.realtimeSinceStartup;
		// Bar fill fraction. With reloadTime 1.5, 0.75 s after a shot gives 0.5, so the bar is
		// half full. It is capped at 1 so the bar never grows past the starting width.
		float timePercent = (time-lastTime)/reloadTime;
		if(timePercent > 1.0f)
			timePercent = 1.0f;
		float newPos = guiItem.pixelInset.xMin+GUIWidth*timePercent;
		Rect glPos = guiItem.pixelInset;
		glPos.xMax = newPos;
		guiItem.pixelInset = glPos;
	}
		
	public void FireCannon()
	{
		//Check that enough time has passed since last shot
		float time = Time.realtimeSinceStartup;
		if((time - lastTime) >= reloadTime)
		{
			lastTime = time;
			Instantiate(projectile,transform.position,transform.rotation);
			// Pushes the body along its local negative z, opposite to the shell's forward
			// direction.
			body.AddRelativeForce(0,0,-1);
		}
	}
}
