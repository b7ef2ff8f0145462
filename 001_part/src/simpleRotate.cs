using UnityEngine;

public class simpleRotate : MonoBehaviour {
	// Update is called once per frame
	void Update () {
	
		// 50 degrees per second about the local up axis.
		transform.Rotate (Vector3.up * Time.deltaTime * 50);
	}
}
