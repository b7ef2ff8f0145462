/*
 * Runs an enemy drone that aims at the player, shoots homing bullets and registers itself as a
 * lock-on target. Update runs fixed steps in order: the death check, animation and firing by
 * state, aiming, gun audio, target-list upkeep and the cursor. The bot adds itself to J3's static
 * enemy list when it is visible and within 15 units, and removes itself otherwise.
 * enemyTargetIndex mirrors its position in that list and is compared with J3.GetCurrentTarget to
 * create or drop a LockOn cursor. Health starts at 30, each player bullet costs 1, and a missile
 * kills it outright.
 */
using UnityEngine;

public class EyeBot : MonoBehaviour
{
	string audioState;
	public GameObject bullet;
	int currentNode;
	float dist;
	public int enemyTargetIndex;
	public GameObject explosion;
	float fireRate;
	bool hasLockOn;
	RaycastHit hit;
	int health;
	int id;
	bool inTargetList;
	bool isTarget;
	public GameObject lockOn;
	GameObject lockOnCursor;
	int nodePath;
	string state;
	float theSpeed = 2f;
	public Transform theTarget;

	public EyeBot()
	{
		health = 30;

		currentNode = 1;

		state = "idle";

		audioState = "ready";
	}

	void AddToJ3EnemyList ()
	{

		// The scan ends on the last matching entry, so if the bot is already listed it takes the
		// index of its last copy.
		J3.GetEnemyList ().Add (gameObject);

		for (int i = 0; i < J3.GetEnemyList().Count; i++) {
			
			if (gameObject == J3.GetEnemyList()[i]) {

				enemyTargetIndex = i;
			}
		}
		
		inTargetList = true;
	}

	void AudioState ()
	{

		if (audioState == "play") {
			
			// The gun sound starts once and the state moves to wait; ShootAtJ3 sets it back to
			// play only when the gun audio has stopped.
			transform.Find("lookAtMesh/gun").audio.Play ();
			
			audioState = "wait";
		}
	}

	void CheckTargetStatus ()
	{
		if (state != "die" && GameObject.Find ("J3") != null) {

		// The index is found again every frame because removing an earlier bot shifts every later
		// entry down by one.
		for (int i = 0; i < J3.GetEnemyList().Count; i++) {

				
				if (J3.GetEnemyList()[i] == gameObject) {

					enemyTargetIndex = i;
				}
			}
			
			float dist = Vector3.Distance (transform.position, 
                                       GameObject.Find ("J3").transform.position);
			
			// A distance of exactly 15 matches neither branch, so nothing changes on that frame.
			if (dist > 15f) {
				
				if (inTargetList) {

					DeleteFromJ3EnemyList();
				}
				
			} else if (dist < 15) {
				
				if (inTargetList == false) {
					
					if (renderer.isVisible) {

						AddToJ3EnemyList();
					} else {
						
						DeleteFromJ3EnemyList();
					}
				} else if (inTargetList) {
					
					// Only the bot whose list index equals the player's current target gets a
					// cursor, and every other bot drops its cursor.
					if (enemyTargetIndex == J3.GetCurrentTarget()) {
						
						if (renderer.isVisible) {
							
							if (hasLockOn == false) {

								MakeCursor();
							}
						} else {
							
							DeleteFromJ3EnemyList();
						}
					}
					
					else if (J3.GetCurrentTarget() != enemyTargetIndex) {
						
						if (hasLockOn) {

							DestroyCursor();
						}
					}
				}
			}
		}
	}

	void DeleteFromJ3EnemyList ()
	{

		// List.Remove takes out only the first matching entry and does nothing if the bot is not
		// listed.
		J3.GetEnemyList().Remove(gameObject);

		// Keeps the current target inside the shorter list.
		J3.SetCurrentTarget(J3.GetCurrentTarget());

		DestroyCursor ();

		inTargetList = false;
	}

	void DestroyCursor ()
	{

		Destroy (lockOnCursor);
		
		isTarget = false;
		
		hasLockOn = false;
	}

	void DestroyEyeBot ()
	{
		// Setting die here or through MissleDamage also stops CheckTargetStatus from adding the
		// bot again later in the same frame, because Destroy takes effect only after the frame's
		// updates.
		if (health < 1) {
			
			state = "die";
		}
		
		if (state == "die") {
			
			Instantiate (explosion, transform.position, transform.rotation);
			
			DeleteFromJ3EnemyList ();
			
			Destroy (gameObject);
		}
	}

	void Fire ()
	{
		// The counter grows by 6 per second and is reset to 0 after each shot, so the bot fires
		// roughly six times a second, a little less because the overshoot is dropped.
		fireRate += 1f * (Time.deltaTime * 6f);

		if (fireRate > 1f) {
			
			fireRate = 0f;

			GameObject newBullet = (GameObject)Instantiate (bullet, 
                                                            transform.Find ("bulletSpawn").position, 
                                                            transform.Find ("bulletSpawn").rotation);
			
			newBullet.tag = "bulletEnemy";

			newBullet.GetComponent<Bullet> ().SetTarget (GameObject.Find ("J3"));
		}
	}

	public int GetTargetIndex ()
	{

		return enemyTargetIndex;
	}

	public bool GetTargetList ()
	{

		return inTargetList;
	}

	void IsCurrentTarget ()
	{

		if (hasLockOn == false && isTarget) {

			MakeCursor();
		}
	}

	void MakeCursor ()
	{
		// The cursor starts at the camera and flies to the bot on its own through LockOn.
		GameObject newCursor = (GameObject)Instantiate (lockOn, 
                                                        GameObject.Find ("Camera").transform.position, 
                                                        GameObject.Find ("Camera").transform.rotation);
		
		newCursor.GetComponent<LockOn> ().SetTarget (gameObject);
		
		lockOnCursor = newCursor;

		isTarget = true;

		hasLockOn = true;
	}

	public void MissleDamage ()
	{

		state = "die";
	}

	void OnBecameInvisible ()
	{

		DeleteFromJ3EnemyList ();

		// After removing itself, the bot sets the current target to each non-null index in turn,
		// so it ends on the last one; with three live entries the target becomes 2.
		for (int i = 0; i < J3.GetEnemyList().Count; i++) {

			if (J3.GetEnemyList()[i] != null) {
				
				J3.SetCurrentTarget(i);
			}
		}
	}

	void OnBecameVisible ()
	{

		// The bot is added regardless of distance; CheckTargetStatus removes it later if it is
		// more than 15 units away.
		AddToJ3EnemyList();
	}

	void OnTriggerEnter (Collider other)
	{

		// Only the player's bullets, tagged bullet, do damage; enemy shots are tagged bulletEnemy.
		if (other.tag == "bullet") {
			
			transform.Find("lookAtMesh").audio.Play ();

			health--;
		}
	}

	void PatrolArea ()
	{

		if (state == "patrol") {
			
			animation.Play ("idle");
		} else if (state == "shoot") {
			
			animation.Play ("shoot");
			
			Fire ();
			
			if (GameObject.Find ("J3") != null) {
				
				if (Vector3.Distance (gameObject.transform.position, GameObject.Find ("J3").transform.position) > 20) {
					
					state = "patrol";
				}
			}
		}
	}

	public void SetID (int id)
	{
		// The id is appended to the object's name, so an object named eyeBot given 3 becomes
		// eyeBot3.
		name += id.ToString ();

		nodePath = id;
	}

	public int SetTargetIndex (int newIndex)
	{

		enemyTargetIndex = newIndex;

		return newIndex;
	}

	void ShootAtJ3 ()
	{

		if (state != "die") {
			
			if (GameObject.Find ("J3") != null) {
				
				// The line must first hit an object named J3, which gives line of sight; aiming
				// also requires the target to be lower than the bot.
				if (Physics.Linecast (transform.position, theTarget.position, out hit)) {
					
					if (hit.collider.gameObject.name == "J3") {
						
						if (theTarget.position.y < transform.position.y) {
							
							float dist = Vector3.Distance (gameObject.transform.position, 
                                                           GameObject.Find ("J3").transform.position);
							
							if (dist < 20) {
								
								Quaternion rotation = Quaternion.LookRotation (theTarget.position - transform.position);
								
								// The bot turns toward the player a little each frame, and it
								// shoots only once its forward axis is within 20 degrees of the
								// player.
								transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * 2);
								
								Vector3 forward = theTarget.position - transform.position;
								
								if (Vector3.Angle (forward, transform.forward) < 20) {
									
									state = "shoot";

									//when shooting start
									if (transform.Find ("lookAtMesh/gun").audio.isPlaying == false) {
										
										audioState = "play";
									}
								}

							} else if (dist > 20) {
								
								state = "patrol";
							}
						}
					}
				}
			} else {

				state = "patrol";
			}
		}
	}

	void Start ()
	{
	}

	/// <summary>
	/// The order matters: the death check runs first so a dying bot is removed before it can aim or
	/// fire.
	/// </summary>
	void Update ()
	{

		DestroyEyeBot ();

		PatrolArea ();

		ShootAtJ3 ();

		AudioState ();
		
		CheckTargetStatus ();

		IsCurrentTarget ();
	}
}
