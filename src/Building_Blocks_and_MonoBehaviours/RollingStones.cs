/*
 * Moves this object at 3 units per second along the radio station door's facing, read once in
 * Awake.
 */
using UnityEngine;

public class RollingStones : MonoBehaviour {
	private Vector3 forward;

	void Awake(){
		forward = GameObject.Find ("Radio Station/Door/Sound").transform.forward;
	}

	void Update () {
		transform.Translate (forward * Time.deltaTime * 3.0f);
	}
}
