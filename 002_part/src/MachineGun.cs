using UnityEngine;

[System.Serializable]
public class MachineGun : MonoBehaviour
{
	public float fireRate = 0.1f; // seconds between bullets
	public Rigidbody projectile;
	private float lastTime;
		
	// Sent by PlayerWeapons each frame that Fire2 is held.
	public void FireMachineGun()
	{
		float time = Time.realtimeSinceStartup;
		if((time - lastTime) >= fireRate)
		{
			lastTime = time;
			Instantiate(projectile,transform.position,transform.rotation);
		}
	}
}
