/*
 * The projectile is pushed forward every physics step; on contact it damages enemies, spawns an
 * explosion two units out along the contact normal, and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class defaultProjectile : MonoBehaviour
{
	public float damage = 100;
	public GameObject explosion;
	public GameObject HitEnemyExplosion;
		
	void FixedUpdate ()
	{
		rigidbody.AddForce(transform.TransformDirection(Vector3.forward) * 600);
	}

	void OnCollisionEnter (Collision collision)
	{
		ContactPoint contact = collision.contacts[0];
				
		if (collision.gameObject.tag == "Enemy")
		{
			// Sends damage times 30, so 100 becomes 3000.
			collision.gameObject.SendMessage("ApplyDamage", damage*30, SendMessageOptions.DontRequireReceiver);
			Destroy(gameObject);
		}

		if (collision.gameObject.tag == "Terrain")
		{
			Instantiate(explosion,contact.point+contact.normal*2,Quaternion.identity);
			Destroy(gameObject);
		}
				
		// Destroy waits until the end of the frame, so enemy hits also reach this block.
		if (collision.gameObject.tag == "Enemy")
		{
			Instantiate(HitEnemyExplosion,contact.point+contact.normal*2,Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
