/*
 * Lowers hit points when an ApplyDamage message arrives, replaces the object with a wreck after
 * detonationDelay once they reach zero, and redraws a shrinking bar every late update.
 */
using UnityEngine;

[System.Serializable]
public class PlayerHealth : MonoBehaviour
{
	public float hitPoints = 100;
	public float maximumHitPoints = 100;
	public float detonationDelay;
	public GameObject tankWreck;
	public GUITexture healthGUI; // a horizontal bar gui image
	private float healthGUIWidth; // horizontal bar's width	

	void Awake()
	{
		healthGUIWidth = healthGUI.pixelInset.width;
	}
		
	void ApplyDamage(float damage)
	{
		// Hits are ignored once at zero, so Lose is scheduled only once.
		if(hitPoints <= 0)
			return;
		hitPoints -= damage;
		if(hitPoints <= 0)
			Invoke("Lose", detonationDelay);
	}

	void Lose()
	{
		Instantiate(tankWreck,transform.position,transform.rotation);
		Destroy(gameObject);
	}
		
	void LateUpdate()
	{
		UpdateGUI();
	}
		
	public void UpdateGUI()
	{
		float act = Mathf.Clamp01(hitPoints/maximumHitPoints);
	    // The right edge stays fixed: 50 of 100 points leaves half the bar's width.
	    float newPos = healthGUI.pixelInset.xMax-healthGUIWidth*act;
		Rect glPos = healthGUI.pixelInset;
		glPos.xMin = newPos;
		healthGUI.pixelInset = glPos;
	}
}
