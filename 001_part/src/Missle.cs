using UnityEngine;

/// <summary>
/// Homing missile: flies to its target and destroys it through EyeBot.MissleDamage.
/// </summary>
public class Missle : MonoBehaviour
{
	private float theSpeed = 10f;

	private GameObject theTarget;

	public void SetTarget (GameObject newTarget)
	{

		theTarget = newTarget;
	}

	void Update ()
	{

		// With its target gone the missile goes too.
		if (theTarget == null) {

			Destroy (gameObject);

			return;
		}

		transform.LookAt (theTarget.transform.position);

		var dist = Vector3.Distance (theTarget.transform.position, transform.position);

		if (dist <= theSpeed * Time.deltaTime) {

			transform.position = theTarget.transform.position;

			theTarget.GetComponent<EyeBot> ().MissleDamage ();

			Destroy (gameObject);
		} else {

			transform.Translate (0, 0, theSpeed * Time.deltaTime);
		}
	}
}
