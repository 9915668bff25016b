/*
 * Spawns six birds from the "Birds" resource around this object and keeps them alive: each frame,
 * any bird farther than 810 units from this object is destroyed and replaced. Birds are placed
 * under the "World" object, so they stay where they were placed when this object rotates later.
 */
using UnityEngine;
using System;

public class BirdRouteScript : MonoBehaviour {

	public GameObject Birds;
	
	private GameObject[] birdArray = new GameObject[6];

	private void Awake() {
		
		//create birds
		for (int i=0; i <= birdArray.Length-1; i++) {
			birdArray[i] = Instantiate(Resources.Load("Birds")) as GameObject;
			birdArray[i].transform.parent = transform;
			birdArray[i].transform.position = new Vector3(650, 20, 0);
			// Rotating the parent after placing the child swings the bird to a random yaw around
			// this object. Rotations add up from one bird to the next. Reparenting to World keeps
			// that world position.
			transform.Rotate(new Vector3(0, UnityEngine.Random.Range(0, 360), 0));
			birdArray[i].transform.parent = GameObject.Find("World").transform;
		}
	}
	
	
	private void Update () {	
		
		for (int i=0; i <= birdArray.Length-1; i++) {
			
			//if bird is too far from start, restart new bird
			if (Vector3.Distance(birdArray[i].transform.position, transform.position) > 810) {
				// The slot is reused, so the array always holds six live birds.
				CreateBird(i);
			}
			
		}
	}
	
	
	private void CreateBird(int i) {
		Destroy(birdArray[i]);
		birdArray[i] = Instantiate(Resources.Load("Birds")) as GameObject;
		birdArray[i].transform.parent = transform;
		birdArray[i].transform.position = new Vector3(650, 20, 0);
		transform.Rotate(new Vector3(0, UnityEngine.Random.Range(0, 360), 0));
		birdArray[i].transform.parent = GameObject.Find("World").transform;
	}
	
}
