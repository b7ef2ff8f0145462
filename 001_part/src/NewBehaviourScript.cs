using UnityEngine;

/// <summary>
/// Both Unity callbacks have empty bodies, so this does nothing.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
}
	
	// Update is called once per frame
	void Update () {
	
	}
}
