/*
 * Each frame, held fire buttons broadcast fire messages to this object and its children, and keys
 * 1 to 3 enable exactly one of the three cameras.
 */
using UnityEngine;

[System.Serializable]
public class PlayerWeapons : MonoBehaviour
{
	public Camera FollowCam;
	public Camera BumperCam;
	public Camera CannonCam;
		
	void Update()
	{
		// Held buttons broadcast every frame; the firing rate is left to the receivers.
		if(Input.GetButton("Fire2"))
		{
			BroadcastMessage("FireMachineGun");
		}

		if(Input.GetButton("Fire1"))
		{
			BroadcastMessage("FireCannon");
		}
						
		if(Input.GetKeyDown("1"))
		{
			FollowCam.enabled = true;
			BumperCam.enabled = false;
			CannonCam.enabled = false;
		}

		if(Input.GetKeyDown("2"))
		{
			FollowCam.enabled = false;
			BumperCam.enabled = true;
			CannonCam.enabled = false;
		}

		if(Input.GetKeyDown("3"))
		{
			FollowCam.enabled = false;
			BumperCam.enabled = false;
			CannonCam.enabled = true;
		}
	}
}
