/*
 * Rotates this object every frame and plays a random bird clip from its "Emitter" child. The
 * waiting flag allows only one Pip at a time, so a new chirp comes 10–25 seconds after the last
 * one.
 */
using UnityEngine;
using System.Collections;

public class BirdAroundHead : MonoBehaviour 
{
	public	AudioClip[] birdSounds;
	
	private bool waiting;
	
	private Transform bird;
	
	void Start()
	{
		bird = transform.Find("Emitter");
	}
	
	void Update()
	{
		transform.RotateAround(transform.position, 0.5f*Time.deltaTime);
		if(!waiting)
		{
			float time = Random.Range (10f, 25f);
			StartCoroutine(Pip(time));
			waiting = true;
		}
	}
	
	IEnumerator Pip(float delay)
	{
		int index = Random.Range(0,birdSounds.Length);
		AudioManager.Play (birdSounds[index], bird.transform, 0.8f, false, true, "Sound");
		
		yield return new WaitForSeconds(delay);	
		waiting = false;
	}
}
