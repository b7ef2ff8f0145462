/*
 * Drives the camera along a fixed path. Start sets its starting pose and copies the position into
 * vX, vY and vZ. Each frame, Update moves Z at 1 unit per second and X at 2.5 units per second
 * while each value stays inside its band.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

	private float numX,numY,numZ,vX,vY,vZ = 0;
	private bool isMove = true;

	// Use this for initialization
	void Start () {
		transform.localPosition = new Vector3(-11.95285f, 1.0f, -7.734857f);
		transform.localEulerAngles = new Vector3(20f, 80f, 0f);
		transform.localScale = new Vector3(0.80913f, 0.80913f, 0.80913f);
		numX = 0; numY = 0; numZ = 0;
		vX = transform.localPosition.x;
		vY = transform.localPosition.y;
		vZ = transform.localPosition.z;

	}
	
	// Update is called once per frame
	void Update () {
		if(vZ >= -7.734857f && vZ <= -5.7f){
			numZ = vZ += 1f * Time.deltaTime;
			transform.localPosition = new Vector3(vX, vY, numZ);
		}
		
		// X stops once it passes 4.21, which takes about 6.5 seconds from the starting -11.95.
		if(vX >= -11.95285f && vX <= 4.21f){
			numX = vX += 2.5f * Time.deltaTime;
			transform.localPosition = new Vector3(numX, vY, vZ);
		}
		
		if(vZ >= -5.749467f && vZ <= -1.336443){
			numZ = vZ += 1f * Time.deltaTime;
			transform.localPosition = new Vector3(vX, vY, numZ);
		}

		if (vX >= 4.217855 && vX <= 4.21) {
			numX = vX += 2.5f * Time.deltaTime;
			transform.localPosition = new Vector3(numX, vY, vZ);
		}

	}
}
