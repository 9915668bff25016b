using UnityEngine;

public class TestInteraction : MonoBehaviour {	//* 5-ti

	void OnTriggerStay(Collider other) {
		if (Input.GetKey ("e")) {									//* 5-ti
			if(other.name == "Engine" || other.name =="Options"){	//* 5-ti
				other.transform.position = new Vector3 (other.transform.position.x + Random.Range(-100.0f, 100.0f),		//* 5-ti
				                                        other.transform.position.y, 												//* 5-ti
				                                        other.transform.position.z + Random.Range(-100.0f, 100.0f));		//* 5-ti
			}
		}																							//* 5-ti
	}
}
