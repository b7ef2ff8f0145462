using UnityEngine;

public class AutoDestroy : MonoBehaviour {
	/// <summary>
	/// Lifetime in seconds; zero or less destroys on the first Update.
	/// </summary>
	public float m_timer = 1;
	
	void Update () {
		
		m_timer -= Time.deltaTime;
		
		//Destroy the object when the timer runs out.
		if(m_timer <= 0f)
			Destroy(gameObject);
	}
}
