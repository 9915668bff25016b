/*
 * While E is held, any object named Engine or Options inside this trigger is moved each physics
 * step by a random offset of up to 100 units in x and z.
 */
using UnityEngine;

public class TestInteraction : MonoBehaviour {

	void OnTriggerStay(Collider other) {
		if (Input.GetKey ("e")) {
			if(other.name == "Engine" || other.name =="Options"){
				other.transform.position = new Vector3 (other.transform.position.x + Random.Range(-100.0f, 100.0f),
				                                        other.transform.position.y,
				                                        other.transform.position.z + Random.Range(-100.0f, 100.0f));
			}
		}
	}
}
