using UnityEngine;

public class TargetSocle : MonoBehaviour {
	/// <summary>
	/// Static and shared by every instance; each Start assigns it again.
	/// </summary>
	public static GameObject target;
	private int hit;
	// Use this for initialization
	void Start () {
		target =  GameObject.FindWithTag("Player");	
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt (target.transform);
		// Keep only yaw so the socle never tilts.
		transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);

	}
	

}
