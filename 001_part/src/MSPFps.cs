using UnityEngine;

/// <summary>
/// The player's side of a spider attack: the life it loses is enemyController's shared playLife.
/// </summary>
public class MSPFps : MonoBehaviour {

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
