/*
 * Raises the target upright while the shared player object is within 10 units and it has taken at
 * most five hits, and lays it flat otherwise. Moving 10 units or more away also resets the hit
 * count.
 */
using UnityEngine;

public class TargetMSP : MonoBehaviour {
	public int hit;
	// Update is called once per frame
	void Update () {

		if (Vector3.Distance (transform.position, TargetSocle.target.transform.position) < 10 && hit<= 5) {
			transform.localRotation = Quaternion.Slerp (transform.localRotation, Quaternion.Euler (0,0,0), 0.3f);
				
		} else if (Vector3.Distance(transform.position,TargetSocle.target.transform.position) >= 10) {
			transform.localRotation = Quaternion.Slerp (transform.localRotation, Quaternion.Euler (-90,0,0), 0.5f);
			hit= 0;
			
		} else if (hit > 5 && Vector3.Distance (transform.position, TargetSocle.target.transform.position) < 10) {
			transform.localRotation = Quaternion.Slerp (transform.localRotation, Quaternion.Euler (-90,0,0), 0.5f);

		}

	
	}
	public void Hit(int PowerofWeapon){
		hit ++;
	}

}
