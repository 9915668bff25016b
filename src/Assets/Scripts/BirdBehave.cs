using UnityEngine;

public class BirdBehave : MonoBehaviour {

//bird behave calls on bird sounds type and playssound
	
	private string type;
	private BirdSound soundscript;
	private float birdspeed;
	
	
	private string[] typearray = new string[]{"crow","sparrow","peacock","bluejay"};
	
	
	
	private void Awake () {
		
		// Integer Random.Range excludes its upper bound, so every index of typearray can be drawn
		// and none past the end.
		type = typearray[Random.Range(0,typearray.Length)];
		
		//find script attached to bird
		soundscript = GetComponent<BirdSound>();
		
		//start audio iterator
		soundscript.EmitSound(gameObject, type);
		
		//set speed to something random
		birdspeed = Random.Range(0.2f,1.0f);
	}
	
	private void Update () {
		
		// Moves birdspeed units along local x and z on every frame.
		transform.Translate(new Vector3(1f,0,1f)*birdspeed);
		
	
	}
}
