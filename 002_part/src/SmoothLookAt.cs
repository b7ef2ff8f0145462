using UnityEngine;

[System.Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	
	public float damping = 6.0f;
		
	public bool smooth = true;
	
	
	void LateUpdate ()
	{
		if (target)
		{		
			if (smooth)
			{	
			// Look at and dampen the rotation
			Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
			// The Slerp step is deltaTime times damping. At 60 fps with damping 6, each frame
			// closes 10% of the remaining angle.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
			}
			
			else
			{
			// Just lookat
			transform.LookAt(target);
			}
			
		}
	}
		
	void Start ()
	{		
		// Make the rigid body not change rotation
		if ( rigidbody )
		rigidbody.freezeRotation = true;
	}
}
