/*
 * Counts down life; at zero, destroys the parent unless tagged Player.
 */
using UnityEngine;

public class Life : MonoBehaviour {

	public int life = 5;
	
	private void ApplyDamage() {
		life--;
		if (life <= 0) {if (tag == "Player") {}else{Destroy(transform.parent.gameObject);}}
	}
}
