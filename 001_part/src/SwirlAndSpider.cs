/*
 * Wakes or hides Zombie-tagged objects by their distance from the Player. Each frame, the ones
 * within 10 units get their enemyController enabled and full scale, and the rest are disabled and
 * shrunk to a tenth. While Swirl1 still exists, a nearby one starts a coroutine that destroys
 * Swirl1 three seconds later.
 */
using UnityEngine;
using System.Collections;

public class SwirlAndSpider : MonoBehaviour {
	
	private GameObject swirl1, swirl2, swirl3, swirl4, player;

	private GameObject[] clawbugs;

	private enemyController _enemyController;

	private static System.Collections.Generic.List<GameObject> enemys = new System.Collections.Generic.List<GameObject>();
	
	// Use this for initialization
	void Start () {
		swirl1 = GameObject.Find ("Swirl1");
		player = GameObject.Find ("Player");
		// This list is built once in Start, so Zombie-tagged objects created later are never
		// checked.
		clawbugs = GameObject.FindGameObjectsWithTag ("Zombie");

	}
	
	// Update is called once per frame
	void Update () {

		GetSpiderInDistance ();

	}

	void GetSpiderInDistance() {
		int i = 0;
		for (i = 0; i < clawbugs.Length; i++) {
			
			float distance = Vector3.Distance(player.transform.position, clawbugs[i].transform.position);
			
			if (distance < 10) {
				
				if(swirl1 != null){
					StartCoroutine("WaitForSomeTime");
				}

				clawbugs[i].GetComponent<enemyController>().enabled = true;
				clawbugs[i].transform.localScale = new Vector3 (1,1,1);

			} else {
				clawbugs[i].GetComponent<enemyController>().enabled = false;
				clawbugs[i].transform.localScale = new Vector3 (.1f,.1f,.1f);
			}
			

		}
	}

	IEnumerator WaitForSomeTime()
	{
		yield return new WaitForSeconds(3);
		Destroy (swirl1);
	}
}
