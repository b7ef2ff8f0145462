using UnityEngine;

/// <summary>
/// The player's side of a spider attack: the life it loses is enemyController's shared playLife.
/// </summary>
public class MSPFps : MonoBehaviour {

	// Life and score start afresh once a level, not each time an enemy starts.
	void Awake(){
		enemyController.playLife = 500;
		enemyController.scores = 0;
	}

	public void Hit(int PowerofWeapon){
		enemyController.playLife -= PowerofWeapon;
	}

	// Once the life is gone the game ends and the title menu loads.
	public void AttackFromSpider(){
		if (enemyController.playLife <= 0){
			Application.LoadLevel(0);
		}
	}
}
