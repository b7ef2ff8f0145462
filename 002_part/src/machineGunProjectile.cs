/*
 * Forced forward every physics step; it damages enemies and is destroyed on Enemy, Terrain or
 * Player contacts, and stays alive after any other contact.
 */
using UnityEngine;

[System.Serializable]
public class machineGunProjectile : MonoBehaviour
{
	public float damage = 100;
				
	void FixedUpdate ()
	{
		rigidbody.AddForce(transform.TransformDirection(Vector3.forward) * 5000);
	}

	void OnCollisionEnter (Collision collision)
	{			
		ContactPoint contact = collision.contacts[0];
		if (collision.gameObject.tag == "Enemy")
		{
			// Damage is scaled by 30, so the default 100 sends 3000.
			collision.gameObject.SendMessage("ApplyDamage", damage*30, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}
		if (collision.gameObject.tag == "Terrain")
			Destroy(gameObject);
				
		if (collision.gameObject.tag == "Player")
			Destroy(gameObject);
	}
}
