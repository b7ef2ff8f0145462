using UnityEngine;

/// <summary>
/// Keeps one power-up of each kind in the level. The counts are how many of each kind stand; J3
/// lowers one on a pickup, and after waitTime a new one of that kind stands at the old place.
/// </summary>
public class PowerUpMaker : MonoBehaviour
{
	public static int healthQue;
	public static int ammoQue;
	public static int missleQue;

	// Prefabs in the order of kinds.
	public GameObject[] powerUps;
	public float waitTime = 5f;

	private string[] kinds = {"powerUpHealth", "powerUpAmmo", "powerUpMissle"};
	private Vector3[] places = new Vector3[3];
	private float[] waited = new float[3];

	void Start ()
	{

		for (int i = 0; i < kinds.Length; i++) {

			places [i] = GameObject.FindWithTag (kinds [i]).transform.position;
		}

		healthQue = 1;
		ammoQue = 1;
		missleQue = 1;
	}

	void Update ()
	{

		healthQue += Restock (0, healthQue);
		ammoQue += Restock (1, ammoQue);
		missleQue += Restock (2, missleQue);
	}

	/// <summary>
	/// The one taken goes at once; returns 1 when its replacement is made.
	/// </summary>
	int Restock (int kind, int que)
	{

		if (que > 0) {

			return 0;
		}

		GameObject taken = GameObject.FindWithTag (kinds [kind]);

		if (taken != null) {

			Destroy (taken);
		}

		waited [kind] += Time.deltaTime;

		if (waited [kind] < waitTime) {

			return 0;
		}

		waited [kind] = 0f;

		Instantiate (powerUps [kind], places [kind], Quaternion.identity);

		return 1;
	}
}
