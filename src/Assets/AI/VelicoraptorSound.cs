/*
 * Turns the state names sent by VelicoraptorBehavior into coroutines that play random clips from
 * the inspector arrays through AudioManager. "calm" and "aggresive" first stop any earlier loops,
 * then start two endless ArrayIterator loops, one at the feet and one at the head. The other types
 * start RunLimitedTimes for a single clip. The footsteps flag gates every clip in ArrayIterator,
 * the vocal ones included. Coroutines are started by name, which is what lets StopEmit and
 * StopEmitLimited stop them by name.
 */
using UnityEngine;
using System.Collections;


/// <summary>
/// The settings for one sound coroutine. Each wait is delay plus a random jitter within
/// ±randomization. array_type picks the clip array by its field name, and runtimes sets how many
/// clips RunLimitedTimes plays.
/// </summary>
struct datapackage {
	public GameObject child;
	public float delay;
	public float randomization;
	public string array_type;
	public int runtimes;

	
	public datapackage(GameObject item, float delaytime, float randomvalue, string type, int amountofruns){
		child = item;
		delay = delaytime;
		randomization = randomvalue;
		array_type = type;
		runtimes = amountofruns;
		
	}
};


public class VelicoraptorSound : AudioManager {
	
	private CharacterControl CharacterControlScript;
	
	public AudioClip[] walkSounds;
	public AudioClip[] runSounds;
	public AudioClip[] gruntSounds;
	public AudioClip[] roarSounds;
	public AudioClip[] attackSounds;
	public AudioClip[] attentionSounds;
	public AudioClip[] deathSounds;
	public AudioClip[] damageSounds;
	public AudioClip[] chewingSounds;
	
	private bool footsteps = true;

	void Awake ()
	{
		
		CharacterControlScript = (CharacterControl)GameObject.Find("Character").GetComponent (typeof(CharacterControl));
	}

	// If set to true the velocoraptor makes footstep sounds
	public void SetFootsteps (bool footstep)
	{
		footsteps = footstep;
	}

	public void EmitSound(string sound_type, GameObject head, GameObject feet)
	{
		// No sound starts once the character is dead.
		if (CharacterControlScript.Dead () == false)
		{
		switch (sound_type)
		{
		case "calm":
			// Stopping first keeps calm and aggressive loops from stacking on top of each other.
			StopEmit ();
			calm (head, feet);
			break;
		case "aggresive":
			StopEmit ();
			aggresive (head, feet);
			break;
		case "attack":
			attack (head);
			break;
		case "attention":	
			attention (head);
			break;
		case "damage":
			damage (head);
			break;
		case "death":
			death (head);
			break;
		case "chewing":
			print ("kjhj");
			chewing (head);
			break;
			
		}
		}
		
		
		
		
	}

	void calm (GameObject head, GameObject feet)
	{
		// Walk steps every 2±0.2 s and grunts every 6±2 s. runtimes is not read by ArrayIterator.
		StartCoroutine("ArrayIterator", new datapackage(feet, 2.0f, 0.2f, "walkSounds", 0));
		StartCoroutine("ArrayIterator", new datapackage(head, 6.0f, 2.0f, "gruntSounds", 0));
	}
	
	void aggresive (GameObject head, GameObject feet)
	{
		// Run steps every 0.25±0.05 s and roars every 4.1±2 s.
		StartCoroutine("ArrayIterator", new datapackage(feet, 0.25f, 0.05f, "runSounds", 0));
		StartCoroutine("ArrayIterator", new datapackage(head, 4.1f, 2.0f, "roarSounds", 0));
		
		
		
	}
	
	void attack (GameObject head)
	{
		// runtimes 1 means one clip, then a wait of 0.35±0.05 s before the coroutine ends.
		StartCoroutine("RunLimitedTimes", new datapackage(head, 0.35f, 0.05f, "attackSounds", 1));
	}

	void attention (GameObject head)
	{
		StartCoroutine("RunLimitedTimes", new datapackage(head, 0.35f, 0.05f, "attentionSounds", 1));
	}
	
	void death (GameObject head)
	{
		StartCoroutine("RunLimitedTimes", new datapackage(head, 0.35f, 0.05f, "deathSounds", 1));
	}
	
	void chewing (GameObject head)
	{
		StartCoroutine("RunLimitedTimes", new datapackage(head, 1.0f, 0.05f, "chewingSounds", 1));
	}
	
	void damage (GameObject head)
	{
		StartCoroutine("RunLimitedTimes", new datapackage(head, 0.35f, 0.05f, "damageSounds", 1));
	}
	
	
	IEnumerator ArrayIterator (datapackage package)
	{
		while (true){
			
			// The position is read again on every pass. The Vector3 overloads leave the sound
			// where it started, while the roar is played on the Transform and so follows the head.
			Vector3 coord = package.child.transform.position;
			
			// For example, delay 2 and randomization 0.2 give a wait of 1.8 to 2.2 s.
			float delaystorage = package.delay + Random.Range (-1.0f * package.randomization, package.randomization);
			
			// While footsteps is off, the loop keeps its timing but plays nothing.
			if (footsteps){
			
			switch(package.array_type)
			{
			case "walkSounds":
				// The integer Random.Range excludes its upper bound, so it can reach every index
				// from 0 to Length-1.
				AudioManager.Play (walkSounds[Random.Range(0, walkSounds.Length)], coord, 1.0f, true, "Dinosaur");
				break;
			case "runSounds":
				AudioManager.Play (runSounds[Random.Range(0, runSounds.Length)], coord, 1.0f, true, "Dinosaur");
				break;
			case "gruntSounds":
				AudioManager.Play (gruntSounds[Random.Range(0, gruntSounds.Length)], coord, 0.7f, true, "Dinosaur");
				break;
			case "roarSounds":
				AudioManager.Play (roarSounds[Random.Range(0, roarSounds.Length)], package.child.transform, 1.0f, true, "Dinosaur");
				break;
			}
			
			}
			
			yield return new WaitForSeconds (delaystorage);
			
		}
		
	}
	
	
	IEnumerator RunLimitedTimes (datapackage package)
	{
		int counter = 0;
		
		while(counter != package.runtimes){
		
		float delaystorage = package.delay + Random.Range (-1.0f * package.randomization, package.randomization);
		switch(package.array_type)
		{
		case "attackSounds":
			AudioManager.Play (attackSounds[Random.Range(0, attackSounds.Length)], package.child.transform, 1.0f, true, "Dinosaur");
			break;
		case "attentionSounds":
			AudioManager.Play (attentionSounds[Random.Range(0, attentionSounds.Length)], package.child.transform, 1.0f, true, "Dinosaur");
			break;
		case "deathSounds":
			AudioManager.Play (deathSounds[Random.Range(0, deathSounds.Length)], package.child.transform, 1.0f, true, "Dinosaur");
			break;
		case "damageSounds":
			AudioManager.Play (damageSounds[Random.Range(0, damageSounds.Length)], package.child.transform, 1.0f, true, "Dinosaur");
			break;
		case "chewingSounds":
			AudioManager.Play (chewingSounds[Random.Range(0, chewingSounds.Length)], package.child.transform, 1.0f, true, "Dinosaur");
			break;
		}
		
		yield return new WaitForSeconds(delaystorage);
		counter ++;
		
		}
	}
	
	public void StopEmit (){
		// Stops every ArrayIterator on this component that was started by name, including both
		// loops of the current state.
		StopCoroutine ("ArrayIterator");
	}
	
	public void StopEmitLimited(){
		StopCoroutine ("RunLimitedTimes");
	}
}
