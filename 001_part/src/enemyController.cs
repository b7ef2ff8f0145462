/*
 * Runs an enemy as a string-based state machine that chases the object named Player. Each frame,
 * PatrolArea acts on the state left by the previous frame. MoveAtPlayer then picks patrol, move or
 * attack from the distance to the player, and DestroyMonster removes the enemy once its health
 * runs out. Bullet hits lower health, attacks call the player's MSPFps directly, and the static
 * score and life fields are shared by every enemy.
 */
using UnityEngine;
using System.Collections;

public class enemyController : MonoBehaviour {
	
	CharacterController characterController;
	/// <summary>
	/// Static, so every enemy shares it; the player's MSPFps sets it to 500 when the level loads.
	/// </summary>
	public static float playLife;
	GameObject player;
    string state;
	/// <summary>
	/// Set to 20 in Start, so twenty bullet hits, by collision or trigger, bring it to zero.
	/// </summary>
	int health;
	float num;	
	/// <summary>
	/// Static and shared by all enemies; the player's MSPFps sets it to 0 when the level loads.
	/// </summary>
	public static int scores;
	float lastThinkTime;
	Vector3 targetPosition;	
	public GameObject fireEffect;
	public GameObject explosion;
	public AudioClip soundZombieMove;
	GameObject obj;
	MSPFps mspf;
	bool isFall;
	Vector3 velocity = Vector3.zero;
	
	/// <summary>
	/// An object named Player carrying MSPFps must exist when Start runs, because player is
	/// dereferenced at once.
	/// </summary>
	void Start () {
		characterController = GetComponent<CharacterController>();
		player = GameObject.Find ("Player");
		
		mspf = player.GetComponent<MSPFps>();
		
		state = "idle";
		health=20;
		obj = this.gameObject;
		isFall = false;
	}
	
	/// <summary>
	/// The order matters: PatrolArea moves by the state set in the last frame's MoveAtPlayer, so a
	/// state picked this frame takes effect next frame.
	/// </summary>
	void Update () {
		PatrolArea();
		MoveAtPlayer();
		DestroyMonster();
    }
	
	void DestroyMonster(){
		if(health<=0)
			state = "die";
		
		// Spawns the explosion, removes the object and adds one to the shared score.
		if(state=="die")
		{
			Instantiate(explosion, transform.position, transform.rotation);
			Destroy(this.gameObject);
			scores++;
		}
	}
	
	IEnumerator WaitSomeTime() {
		yield return new WaitForSeconds(obj.animation["die"].length);
		Destroy(this.gameObject);
		scores++;
	}
	
	void OnCollisionEnter(Collision other){
		if(other.gameObject.tag == "playerBullet")
		{
			Instantiate(fireEffect, transform.position, transform.rotation);
			health--;
		}
	}
	
	/// <summary>
	/// Trigger hits show the fire effect one unit higher than collision hits; both cost one health.
	/// </summary>
	void OnTriggerEnter(Collider collision){
		
		if(collision.tag == "playerBullet")
		{
			Instantiate(fireEffect, new Vector3(transform.position.x,transform.position.y+1,transform.position.z), transform.rotation);
			health--;
		}
	}
	
	void PatrolArea(){		
		if (player != null){
			if (Vector3.Distance(gameObject.transform.position, player.transform.position) > 10){
				state = "patrol";
			}
		}
		
		// Enemies farther than 10 units are shrunk to a tenth of their size.
		if (state == "patrol"){			
			gameObject.transform.localScale = new Vector3 (0.1f,0.1f,0.1f);	
		}
		
		// In the move state the enemy returns to full scale, falls under gravity that builds by 10
		// per second, and steps at most 0.2 units per frame toward the player while facing it on
		// the flat.
		if (state == "move"){			
			gameObject.transform.localScale = new Vector3 (1.0f,1.0f,1.0f);
			
			characterController.Move (velocity * Time.deltaTime);
	        velocity.y -= Time.deltaTime * 10.0f;
			
			if (!audio.isPlaying){					
				audio.clip = soundZombieMove;
				audio.Play ();
			}
			obj.animation.Play("move");			
			Vector3 dir = Vector3.ClampMagnitude(player.transform.position - transform.position, 0.2f);
			characterController = GetComponent<CharacterController>();
			transform.LookAt(new Vector3(player.transform.position.x,transform.position.y,player.transform.position.z));
			characterController.Move(dir);	
		}
	}
	
	void AttackToPlayer(){
		// Within 2.5 units the player is hit for 1 on every frame the enemy stays there. Because
		// the state becomes attack, the next PatrolArea skips movement, so the enemy stands still
		// while it attacks.
		if (Vector3.Distance(gameObject.transform.position, player.transform.position) < 2.5){
			state = "attack";
		}
		
		if (state == "attack"){	
		if (!audio.isPlaying){					
				audio.clip = soundZombieMove;
				audio.Play ();
			}
			obj.animation.Play("attack2");			
			mspf.Hit(1);
			mspf.AttackFromSpider();
		}
	}
	
	void MoveAtPlayer(){		
		if(state != "die"){
			if (player != null){				
				float distance = Vector3.Distance(gameObject.transform.position, player.transform.position);		
				// At exactly 10 units neither branch runs, and the previous state is kept.
				if (distance < 10){
					state = "move";
					RotateTo();					
					AttackToPlayer();					
				} else if (distance > 10){
					state = "patrol";	
				}
			} else {
				state = "patrol";	
			}
		}		
	}
	
	/// <summary>
	/// Turns the yaw toward the player at up to 60 degrees per second. LookAt finds the target yaw,
	/// MoveTowardsAngle steps toward it from the old yaw, and pitch and roll are set to zero.
	/// </summary>
	void RotateTo(){
		Vector3 euler=transform.eulerAngles;
        transform.LookAt(player.transform);
        float targetAngle= transform.eulerAngles.y;
        float rotationSpeed = 60.0f;
        float angle= Mathf.MoveTowardsAngle(euler.y ,targetAngle, rotationSpeed * Time.deltaTime);
        transform.eulerAngles = new Vector3 (0.0f,angle,0.0f);
	}
}
