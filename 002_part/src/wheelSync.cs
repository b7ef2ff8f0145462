/*
 * Rotates about local X by input×deltaTime×2×speed; for example, 1×0.02×2×50 gives 2 degrees.
 */
using UnityEngine;

[System.Serializable]
public class wheelSync : MonoBehaviour
{
	public int speed = 50;
	
	void Update () 
	{	
		float spin = Input.GetAxis("Vertical") * Time.deltaTime * 2 * speed;
		transform.Rotate (spin, 0,0);
	}
}
