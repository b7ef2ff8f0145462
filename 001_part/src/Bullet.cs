using UnityEngine;

/// <summary>
/// Shot that flies forward from where it is made; with a target it turns toward it and is gone on
/// reaching it. Its lifetime otherwise ends it (AutoDestroy).
/// </summary>
public class Bullet : MonoBehaviour
{
	private float theSpeed = 20f;

	private GameObject theTarget;

	public void SetTarget (GameObject newTarget)
	{

		theTarget = newTarget;
	}

	void OnTriggerEnter (Collider other)
	{

		if (theTarget != null && other.gameObject == theTarget) {

			Destroy (gameObject);
		}
	}

	void Update ()
	{

		float step = theSpeed * Time.deltaTime;

		if (theTarget != null) {

			transform.LookAt (theTarget.transform.position);

			// Never past the target: the hit is found where the two meet.
			step = Mathf.Min (step, Vector3.Distance (theTarget.transform.position, transform.position));
		}

		transform.Translate (0, 0, step);
	}
}
