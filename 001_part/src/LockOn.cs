/*
 * Moves a lock-on cursor from the camera to its target; SetTarget must be called after
 * Instantiate, as EyeBot does. While following a visible target, the cursor faces it, spins about
 * Z at 180 degrees per second and flies forward 15 units per second, with its scale equal to the
 * remaining distance, so 4 units away means scale 4. Under 1 unit it switches to the attatch
 * state: it sits on the target, faces the camera, keeps spinning and uses a fixed scale of 0.5.
 */
using UnityEngine;

public class LockOn : MonoBehaviour
{
	private float lockOnScale;

	Vector3 currentScale  = new Vector3 (0.3f, 0.3f, 0.3f);

	private float rotateSpeed;

	private float scaleSpeed;

	private string state;

	private float theSpeed;

	private GameObject theTarget;

	public LockOn ()
	{
		theSpeed = 15f;

		rotateSpeed = 180f;

		state = "follow";

		scaleSpeed = 0.05f;

		lockOnScale = 0.5f;
	}
	
	void LockOnMovement ()
	{

		if (state == "follow" && theTarget != null) {

			// Following pauses while the target is not being rendered.
			if(theTarget.renderer.isVisible){

			transform.LookAt (theTarget.transform.position, transform.up);
			
			transform.Rotate (0, 0, rotateSpeed * Time.deltaTime);
			
			transform.Translate (0, 0, theSpeed * Time.deltaTime);
			
			var dist = Vector3.Distance (theTarget.transform.position, transform.position);
			
			Shrink (dist);
			
			if (dist < 1) {

				state = "attatch";
			}
		}
		
		}

		// Once attached, the cursor no longer checks whether the target is visible.
		if (state == "attatch") {

			transform.LookAt (GameObject.Find ("Camera").transform.position , transform.up);

			transform.position = theTarget.transform.position;
			
			transform.Rotate (0, 0, rotateSpeed * Time.deltaTime);

			Vector3 newScale = new Vector3 (lockOnScale, lockOnScale, lockOnScale);
			transform.localScale = newScale;
		}
	}

	public void SetTarget (GameObject newTarget)
	{

		theTarget = newTarget;
	}

	void Shrink (float dist)
	{
		
		Vector3 newScale = new Vector3 (dist, dist, dist);
		transform.localScale = newScale;
	}

	void Start ()
	{

		// The cursor starts at the camera, whatever position it was instantiated with.
		transform.position = GameObject.Find ("Camera").transform.position;
	}
	
	void Update ()
	{

		LockOnMovement ();

		Debug.Log (state);
	}
}
