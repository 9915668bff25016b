using UnityEngine;
using System.Collections;

//this script is attached to birds

//delay:  wait time between sounds in seconds
//randomization: wait time can be randomized [ delay - randomization to delay + randomization ]

internal struct databird {
	/// <summary>
	/// One ArrayIterator run; array_type must match a case in ArrayIterator's switch or the loop
	/// plays nothing.
	/// </summary>
	public GameObject child;
	public float delay;
	public float randomization;
	public string array_type;
	public int runtimes;
	
	public databird (GameObject item, float delaytime, float randomvalue, string type, int amountofruns) {
		child = item;
		delay = delaytime;
		randomization = randomvalue;
		array_type = type;
		runtimes = amountofruns;
	}
}

public class BirdSound : AudioManager {
	
	//ADD NEW SOUNDS HERE//
	public AudioClip[] crowSounds;
	public AudioClip[] sparrowSounds;
	public AudioClip[] peacockSounds;
	public AudioClip[] bluejaySounds;
	
	/// <summary>
	/// A type matching no case starts no coroutine, so that bird stays silent.
	/// </summary>
	public void EmitSound (GameObject bird, string sound_type) {
		//start coroutine
		switch(sound_type) {
			case "crow":
				crow(bird, sound_type);
				break;
			case "sparrow":
				sparrow(bird, sound_type);
				break;
			case "peacock":
				peacock(bird, sound_type);
				break;
			case "bluejay":
				bluejay (bird, sound_type);
				break;
		}
	}
	
	private void crow(GameObject bird, string sound_type) {
		// Started by name so StopEmit can stop it by the same name; StopCoroutine with a string
		// only stops coroutines started with a string.
		StartCoroutine("ArrayIterator", new databird(bird,8f,0.2f,"crowSounds",0));
	}
	
	private void sparrow(GameObject bird, string sound_type) {
		StartCoroutine("ArrayIterator", new databird(bird,14f,0.05f,"sparrowSounds",0));
	}
	
	private void peacock(GameObject bird, string sound_type) {
		StartCoroutine("ArrayIterator", new databird(bird,9f,0.05f,"peacockSounds",0));
	}
	
	private void bluejay(GameObject bird, string sound_type) {
		StartCoroutine("ArrayIterator", new databird(bird,30f,0.05f,"bluejaySounds",0));
	}
	
	//ITERATOR RUNS BIRD SOUNDS EVERY X SECONDS//
	private IEnumerator ArrayIterator(databird package) {
		
		while (true) {
			
			//exterior object informaiton
			Transform coord = package.child.transform;
			
			//create randomized delay time
			float delaystorage = package.delay + UnityEngine.Random.Range(-1 * package.randomization, package.randomization);
			
			//depending on array type, call appropriate sound set
			switch (package.array_type) {
				case "crowSounds":
					// Each clip array needs at least one clip; on an empty array this index
					// throws.
					AudioManager.Play(crowSounds[UnityEngine.Random.Range(0,crowSounds.Length)],coord,1f, true, "Jungle");
					break;
				case "sparrowSounds":
					AudioManager.Play(sparrowSounds[UnityEngine.Random.Range(0,sparrowSounds.Length)],coord,1f, true, "Jungle");
					break;
				case "peacockSounds":
					AudioManager.Play(peacockSounds[UnityEngine.Random.Range(0,peacockSounds.Length)],coord,1f, true, "Jungle");
					break;
				case "bluejaySounds":
					AudioManager.Play(bluejaySounds[UnityEngine.Random.Range(0,bluejaySounds.Length)],coord,1f, true, "Jungle");
					break;
			}
			
			//THIS RETURNS THE FUNCTION TO IT'S START//
			yield return new WaitForSeconds(delaystorage);
		}
	}
	
	public void StopEmit() {
		// Stops every ArrayIterator run on this component.
		StopCoroutine("ArrayIterator");
	}
}
