/*
 * Reloads the PantherTank scene when any collider enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class respawn : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		 Application.LoadLevel("PantherTank");
	}
}
