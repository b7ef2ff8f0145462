/*
 * Controls the player character and decides the game outcome. On every frame Update first writes
 * Cam.gameState: gameOver at zero health, victory when no objects named eyeBot or SentryGun
 * remain, and play otherwise. It then handles footsteps, WASD and space movement, the pulse rifle,
 * homing missiles, jetpack effects and target cycling, and finally clamps ammo, missiles and
 * health. The static enemy list and currentTarget index are shared with EyeBot, which adds and
 * removes itself. Pickups can push values past their limits until that end-of-frame clamp.
 */
using UnityEngine;

public class J3 : MonoBehaviour
{
	int ammo = 200;
	int ammoMax = 200;
	private bool airborne;
	float bSpeed = 3f;
	public GameObject bullet;
	Vector3 defaultCamRot = new Vector3 (0, 0, 0);
	public GameObject explosion;
	float fireRate;
	float fSpeed = 5f;
	int health = 100;
	int healthMax = 100;
	public Texture2D healthBar;
	public GameObject missle;
	int missleAmmo = 10;
	int missleAmmoMax = 10;
	float nextFireTime;
	/// <summary>
	/// Static, so there is a single target index and enemy list for all instances, and they persist
	/// across scene loads.
	/// </summary>
	private static int currentTarget = 0;
	static System.Collections.Generic.List<GameObject> enemys = new System.Collections.Generic.List<GameObject>();
	bool rotationOverride;
	string state = "idle";
	float vertRotate;
	bool victory;

	void DestroyJ3 ()
	{

		Instantiate (explosion, transform.position, transform.rotation);
		
		// The state is set before the player is destroyed, so Cam switches to the game-over
		// screen.
		Cam.gameState = "gameOver";
		
		Destroy (gameObject);
	}

	void FireHomingMissles ()
	{

		// enemys[currentTarget] is read before the ammo check; SetCurrentTarget keeps the index
		// on the last entry at most.
		if (enemys.Count > 0 && 
			Input.GetMouseButtonDown (1) && 
			Vector3.Distance (transform.position, enemys [currentTarget].transform.position) < 15 && missleAmmo > 0) {
			
			// A pair costs 2 missiles; with 1 left the check still passes, ammo drops to -1, and
			// RestrictValues raises it to 0 later in the same Update.
			missleAmmo -= 2;

			GameObject newMissleLeft = (GameObject)Instantiate (missle, 
                                                                GameObject.Find ("missleSpawnL").transform.position, 
                                                                GameObject.Find ("missleSpawnL").transform.rotation);

			GameObject newMissleRight = (GameObject)Instantiate (missle, 
                                                                    GameObject.Find ("missleSpawnR").transform.position, 
                                                                    GameObject.Find ("missleSpawnR").transform.rotation);

			newMissleLeft.GetComponent<Missle> ().SetTarget (enemys [currentTarget]);

			newMissleRight.GetComponent<Missle> ().SetTarget (enemys [currentTarget]);
		}
	}

	void FirePulseRifle ()
	{

		if (Input.GetMouseButtonDown(0))
		{
			
			GameObject.Find ("AlienPulseRifle").audio.Play ();
		}
		
		if (Input.GetMouseButton(0)) 
		{

			//idle shoot
			if (state == "idle") {

				animation.Play ("idleshoot");
			}

			// The counter grows by 10 per second, so holding the button fires about ten shots a
			// second; 200 rounds last roughly 20 seconds.
			fireRate += (1f * (Time.deltaTime * 10f));

			if (fireRate > 1f && ammo > 0) {

				ammo--;

				// A round is spent on every shot, but a bullet object is created only while the
				// enemy list has at least one entry.
				if (enemys.Count > 0) {

					GameObject newBullet = (GameObject)Instantiate (bullet, 
					GameObject.Find ("j3BulletSpawn").transform.position, 
					GameObject.Find ("j3BulletSpawn").transform.rotation);

					newBullet.tag = "bullet";

					// The bullet homes in on the current target only when it is within 15 units
					// and its lookAtMesh is being rendered; otherwise no target is set.
					if (Vector3.Distance (transform.position, 
                                          enemys [currentTarget]
                                          .transform.position) < 15 &&
					    enemys [currentTarget]
                        .transform.Find ("lookAtMesh")
                        .renderer.isVisible) {

						newBullet.GetComponent<Bullet> ().SetTarget (enemys [currentTarget]);
					}

			}

				fireRate = 0f;			
			}
		} 

		else if (Input.GetMouseButtonDown(0)==false)
		{
			
			GameObject.Find ("AlienPulseRifle").audio.Stop ();
			
		}
	}

	public int GetAmmo ()
	{

		return ammo;
	}

	public static int GetCurrentTarget ()
	{

		return currentTarget;
	}

	public static System.Collections.Generic.List<GameObject> GetEnemyList ()
	{

		return enemys;
	}

	public int GetHealth ()
	{

		return health;
	}

	public int GetMissleAmmo ()
	{

		return missleAmmo;
	}

	void Movement ()
	{

		// Movement stops once the player dies or the game is won.
		if (state != "die" && Cam.gameState != "victory") {

			// Jumping is allowed only on the ground; airborne is cleared again when
			// OnCollisionEnter hits an object tagged ground.
			if (airborne == false && Input.GetKey ("space")) {

				airborne = true;

				rigidbody.AddForce (0, 400, 0);

				transform.Find ("sndJump").audio.Play ();
			}

			if (airborne) {

				animation.CrossFade ("jump");
			}

			// Only one direction key counts per frame, in the order w, s, a, d. Forward uses
			// fSpeed 5, while backward and strafing use bSpeed 3. In the air the player still
			// moves, but the animation and state stay as they are.
			if (Input.GetKey ("w")) {

				if (airborne == false) {

					transform.Translate (0, 0, fSpeed * Time.deltaTime);

					animation.CrossFade ("runF");

					state = "run";
				} 

				else {

					transform.Translate (0, 0, fSpeed * Time.deltaTime);
				}
			} 

			else if (Input.GetKey ("s")) {

				if (airborne == false) {

					transform.Translate (0, 0, -bSpeed * Time.deltaTime);

					animation.CrossFade ("runB");

					state = "run";
				} 

				else {

					transform.Translate (0, 0, -bSpeed * Time.deltaTime);
				}
			} 

			else if (Input.GetKey ("a")) {

				if (airborne == false) {

					transform.Translate (-bSpeed * Time.deltaTime, 0, 0);
					
					animation.CrossFade ("strafeL");

					state = "run";
				} 

				else {

					transform.Translate (-bSpeed * Time.deltaTime, 0, 0);
				}
			} 

			else if (Input.GetKey ("d")) {

				if (airborne == false) {
					
					transform.Translate (bSpeed * Time.deltaTime, 0, 0);
					
					animation.CrossFade ("strafeR");

					state = "run";
				} 

				else {

					transform.Translate (bSpeed * Time.deltaTime, 0, 0);
				}
			} 

			else if (airborne) {

				animation.Play ("jump");

				state = "jump";
			}

			else if (!airborne) {

				state = "idle";
				
				animation.Play ("idle");
			}

			// Horizontal mouse movement turns the whole body about Y, which also turns the camera
			// through cameraPos.
			transform.Rotate (0, Input.GetAxis ("Mouse X"), 0);
		}
	}

	void OnCollisionEnter (Collision other)
	{

		if (other.gameObject.tag == "ground") {
			
			airborne = false;

			// Footsteps start again on landing if the player was running.
			if (state == "run" && audio.isPlaying == false) {

				audio.Play ();
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		// Each pickup lowers its PowerUpMaker counter. A value can exceed its maximum until the
		// clamp at the end of Update; for example, health 80 plus 50 becomes 130 and is cut to
		// 100.
		if (other.tag == "powerUpHealth") {

			PowerUpMaker.healthQue--;
			
			transform.Find("j3EnemyLookPoint").audio.Play ();

			health += 50;
		}
		
		if (other.tag == "powerUpAmmo") {

			PowerUpMaker.ammoQue--;

			transform.Find("j3EnemyLookPoint").audio.Play ();

			ammo += 100;		
		}
		
		if (other.tag == "powerUpMissle") {
			
			PowerUpMaker.missleQue--;

			transform.Find("j3EnemyLookPoint").audio.Play ();

			missleAmmo += 4;
		}

		// Each enemy bullet costs 1 health.
		if (other.tag == "bulletEnemy") {

			health--;
		}
	}

	void RestrictValues (ref int newValue, int newLimit)
	{

		// Keeps the value within 0 to newLimit, changing it in place through ref.
		if (newValue > newLimit) {

			newValue = newLimit;
		} 

		else if (newValue < 0) {
			
			newValue = 0;
		}
	}

	void SelectTarget ()
	{
		if (Input.GetKeyDown ("f")) {

			// F steps to the next enemy and wraps to 0 past the last one. On an empty list the
			// limit is -1, so the index also returns to 0.
			currentTarget ++;

			if (currentTarget > enemys.Count - 1) {

				currentTarget = 0;
			}
		}
	}

	public static void SetCurrentTarget (int newTarget)
	{

		// Clamps into the list's range; with 3 enemies a request for 5 becomes 2, and on an empty
		// list the index becomes -1 and is then raised to 0.
		currentTarget = newTarget;
		
		if (currentTarget > enemys.Count - 1) {
			
			currentTarget = enemys.Count - 1;
		}
		
		if (currentTarget < 0) {

			currentTarget = 0;
		}
	}

	void ShowJetPackFlames ()
	{

		if (airborne) {
			
			GameObject.Find ("particleJetpackPrefab").renderer.enabled = true;
			
			GameObject.Find ("particleJetpack2").renderer.enabled = true;
			
			GameObject.Find ("particleJetpackSmoke2").renderer.enabled = true;
			
			GameObject.Find ("particleJetpackSmoke").renderer.enabled = true;
		} 

		else if (airborne == false) {
			
			GameObject.Find ("particleJetpackPrefab").renderer.enabled = false;
			
			GameObject.Find ("particleJetpack2").renderer.enabled = false;
			
			GameObject.Find ("particleJetpackSmoke2").renderer.enabled = false;
			
			GameObject.Find ("particleJetpackSmoke").renderer.enabled = false;
		}
	}

	void Sound ()
	{

		if (Input.GetMouseButtonDown (0)) {
			
			GameObject.Find ("AlienPulseRifle").audio.Play ();
		} else if (Input.GetMouseButtonUp (0)) {

			GameObject.Find ("AlienPulseRifle").audio.Stop ();
		}
	}

	void Start ()
	{

		// The mouse cursor is locked while playing and released at game over or victory.
		Screen.lockCursor = true;
		
		GameObject.Find ("particleJetpackPrefab").renderer.enabled = false;
	}

	void Stomp ()
	{

		// Footsteps start when a direction key is pressed and stop when one is released or while
		// the player is in the air.
		if (Input.GetKeyDown("w") || Input.GetKeyDown("s") || Input.GetKeyDown("a") || Input.GetKeyDown("d")) {
			
			audio.Play ();
		} 
		
		else if (Input.GetKeyUp ("w") || 
          Input.GetKeyUp ("s") || 
          Input.GetKeyUp ("a") || 
          Input.GetKeyUp ("d")) {
			
			audio.Stop ();
		}

		else if (airborne) {
			
			audio.Stop ();
		}
	}

	void Update ()
	{

		// WinCondition runs first, so the rest of the frame sees this frame's game state.
		WinCondition ();

		Stomp ();

		Movement ();
		
		FirePulseRifle ();

		FireHomingMissles ();

		ShowJetPackFlames ();

		SelectTarget ();

		RestrictValues (ref ammo, ammoMax);

		RestrictValues (ref missleAmmo, missleAmmoMax);

		RestrictValues (ref health, healthMax);

		//quit game
		if (Input.GetKeyDown ("escape") && Cam.gameState == "mainMenu") {
			
			Application.Quit ();
		}
	}

	void WinCondition ()
	{

		if (health < 1) {

			Cam.gameState = "gameOver";

			DestroyJ3 ();

			Screen.lockCursor = false;
		} 

		else if (GameObject.Find ("eyeBot") == null && GameObject.Find ("SentryGun") == null) {

			Cam.gameState = "victory";

			Screen.lockCursor = false;
		}

		else {
			
			// While this object exists, the state is rewritten to play on every frame unless death
			// or victory applies.
			Cam.gameState = "play";
		}

		// At victory a running state is turned back to idle.
		if (Cam.gameState == "victory" && state == "run") {

			state = "idle";
		}

	}
}
