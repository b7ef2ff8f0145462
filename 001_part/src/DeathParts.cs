/*
 * Gives a spawned debris piece one random diagonal push and destroys it about nine seconds later.
 */
using UnityEngine;

public class DeathParts : MonoBehaviour
{
	private int forceMax = 200;
	
	private int forceMin = 100;
	
	private float lifeTime = 10f;
	
	void Start ()
	{
		var force = Random.Range (forceMin, forceMax);
		
		rigidbody.AddForce (force, force, force);
	}

	void Update ()
	{
		lifeTime -= 1f * Time.deltaTime;

		if (lifeTime < 1) {
			Destroy (gameObject);
		}
	}
}
