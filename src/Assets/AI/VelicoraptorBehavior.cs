/*
 * Drives one raptor enemy. Awake finds the character, its feet collider and the camera's
 * LifeControl, and places the raptor at a random point with x and z each within 200 of the origin.
 * Update acts only while the character's feet are within 150 units, the raptor is not dying,
 * CheckStage() is below 6 and the feet touch neither indoor floor. Within that range, Update picks
 * calm or aggressive by distance, bites at close range and then wanders for two seconds, and asks
 * VelicoraptorSound to change its sound loops only when the state changes. takeDamage and
 * DestroyOnCreate each spawn a replacement from Resources before this object is destroyed.
 */
using UnityEngine;
using System;


public class VelicoraptorBehavior : AudioManager
{
	

	public float actionDistance = 15.0f;
	public float moveSpeed = 10.0f;
	public float rotationSpeed = 3.0f;

	/// <summary>
	/// The raptor dies on the third hit: takeDamage takes life from 2 to 1 to 0 to -1, and only the
	/// step below zero counts as death.
	/// </summary>
	int life = 2;
	
	private Transform target;
	private CharacterControl CharacterControlScript;
	private VelicoraptorSound soundscript;
	private CheckCollision collisionscript;
	private VelicoraptorCollide objectcollision;
	private LifeControl charlife;
	/// <summary>
	/// Holds "calm" or "aggresive". Update passes it straight to EmitSound, so it must match the
	/// case labels there exactly.
	/// </summary>
	private string state;
	/// <summary>
	/// Holds the last state that was sent to the sound script, so that sounds restart only on a
	/// change of state.
	/// </summary>
	private string prevstate;
	private bool stopemit;
	
	/// <summary>
	/// Set after a bite or a hit. While it is set, moveEnemy moves along randomdirection and no
	/// bite can happen. Update clears it 2 seconds after rechargetime.
	/// </summary>
	private bool rechargeattack;
	
	private bool isdying;
	
	private GameObject head;
	private GameObject feet;
	private GameObject tail;

	private float rechargetime;
	private GameObject newvelco;
	
	/// <summary>
	/// Holds the time of the last push back from the border. Footsteps stay muted for 0.2 s after
	/// it.
	/// </summary>
	private float lastTimeSinceHit;
	
	private Vector3 randomdirection;
	
	
	void Awake()
	{
		
		CharacterControlScript = (CharacterControl)GameObject.Find("Character").GetComponent (typeof(CharacterControl));
		
		
		
		objectcollision = (VelicoraptorCollide)gameObject.transform.FindChild("VelicoraptorCollide").GetComponent (typeof(VelicoraptorCollide));
		
		// Make the game object a child of DinosaurHandler
		gameObject.transform.parent = GameObject.Find ("DinosaurHandler").transform;
		
		// On creation choose a random position within 200m of the origin
		gameObject.transform.position = new Vector3 (UnityEngine.Random.Range(-1.0f, 1.0f),0,  (UnityEngine.Random.Range(-1.0f, 1.0f))) * 200.0f;
		
		// Script holdings
		soundscript = (VelicoraptorSound)gameObject.GetComponent(typeof(VelicoraptorSound));
		collisionscript = (CheckCollision)GameObject.Find("charfeets").GetComponent (typeof(CheckCollision));
		charlife = (LifeControl)GameObject.Find("Main Camera").GetComponent (typeof(LifeControl));
		
		
		target = GameObject.Find("Character").transform;
		
		// General variables linked to the Velicoraptor
		head = gameObject.transform.Find ("dinosaurmouth").gameObject;
		feet = gameObject.transform.Find ("dinosaurfeet").gameObject;

		tag = "Velicoraptor";
		
	}
	
	void Update ()
	{
		
		// Is colliding with the boarders
		if (objectcollision.collisionobject == "RestrictedArea")
		{
			// Pushes the raptor backward at five times moveSpeed, which is 50 units/s with the
			// default of 10.
			transform.position += -transform.forward * moveSpeed * 5.0f * Time.deltaTime;
			lastTimeSinceHit = Time.time;
		}
		
		// Stop all sounds if dead
		if (isdying == true)
		{
			soundscript.StopEmit();
			
		}
		
		if (Vector3.Distance(gameObject.transform.position, GameObject.Find("charfeets").transform.position) < 150 && !isdying && CharacterControlScript.CheckStage () < 6 && !collisionscript.CollisionWith("Shed/Inside/Floor") && !collisionscript.CollisionWith("Radio Station/Inside/Floor") )
		{										

				
			// Check if we're recharging
			if (rechargetime + 2.0f < Time.time && rechargeattack)
			{
				// For example, a bite at t=10 clears the recharge on the first frame after t=12.
				rechargeattack = false;
				
			}
						

			if (rechargeattack)
			{
				moveEnemy();
			}

			float dist = Vector3.Distance (transform.position, target.position);
		
			// The raptor stops closing in inside 1 unit, but a bite reaches up to 1.1, so it can
			// still bite from that gap.
			if (dist < actionDistance && dist > 1f && !rechargeattack)
			{
				state = "aggresive";
				// Move enemy
				moveEnemy();
			}
		
			// At a distance exactly equal to actionDistance, neither branch runs and the state is
			// left as it was.
			if (dist > actionDistance)
			{
				state = "calm";
			}
		
			if (dist < 1.1f && !rechargeattack && !CharacterControlScript.Dead())
			{

				soundscript.EmitSound ("attack", head, feet);
				charlife.changeHealth (-40, "Velicoraptor");
			
				rechargeattack = true;
				rechargetime = Time.time;
				
				state = "aggresive";
				// Each axis is in [-1,1] and the vector is not normalized, so the retreat speed
				// runs from 0 up to about 1.41 × moveSpeed.
				randomdirection = new Vector3 (UnityEngine.Random.Range(-1.0f, 1.0f), 0, UnityEngine.Random.Range(-1.0f,1.0f));
			}
			
			if (lastTimeSinceHit +0.2f > Time.time){

				soundscript.SetFootsteps(false);
			}
			else{

				soundscript.SetFootsteps(true);
			}
			
			// On entering the aggressive state, a one-shot attention call plays first, then the
			// looping sounds for the new state start.
			if (prevstate != state){
				
				//if the dino doesn't hit the char, we make sounds of the dino coming after it if it is in aggresive state
				if (state == "aggresive"){

					soundscript.EmitSound("attention", head, feet);
					
					state="aggresive";
				}
				
				soundscript.EmitSound(state, head, feet);
				prevstate = state;
			}
			
		}
		
		
	}
	
	void moveEnemy ()
	{
		if (rechargeattack)
		{
			transform.position += randomdirection * moveSpeed * Time.deltaTime;
		}
		else
		{
			// Slerp moves the rotation a fraction rotationSpeed·deltaTime toward the target each
			// frame, so the raptor turns gradually instead of snapping.
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (target.position - transform.position), rotationSpeed * Time.deltaTime);
			transform.position += transform.forward * moveSpeed * Time.deltaTime;
		}
	
	}
	
	// Recieve damage
	public void takeDamage ()
	{
		// Any hit, including the killing one, also starts the two-second random retreat below.
		life --;
		
		// Kill Velociraptor
		if (life < 0)
		{
			isdying = true;
			soundscript.EmitSound ("death", head, feet);
			
			
			
			collisionscript.RemoveFromArray (gameObject, tag);
			
			
			
			// A replacement is loaded from Resources, so the raptor count stays the same. Its own
			// Awake places it at a new random position.
			newvelco = Instantiate (Resources.Load ("Velicoraptor")) as GameObject;
			newvelco.transform.parent = GameObject.Find ("Velicoraptors").transform;
			newvelco.name = "Velicoraptor";
			
			soundscript.StopEmit();
			
			// The 2 s delay leaves time for the death clip, which is parented under the head and
			// is removed together with this object.
			Destroy (gameObject, 2.0f);
		}
		else
		{
			
			soundscript.EmitSound ("attention", head, feet);
		}
		
		randomdirection = new Vector3 (UnityEngine.Random.Range(-1.0f, 1.0f), 0, UnityEngine.Random.Range(-1.0f,1.0f));
		state = "aggresive";
		
		rechargeattack = true;
		rechargetime = Time.time;
	}
	
	public void DestroyOnCreate()
	{
		// VelicoraptorCollide calls this once, on its first Update, so it only sees a trigger that
		// OnTriggerEnter has already recorded by then.
		if (objectcollision.collisionobject == "RestrictedArea" || objectcollision.collisionobject == "Safezone")
		{
		
		newvelco = Instantiate (Resources.Load ("Velicoraptor")) as GameObject;
		newvelco.transform.parent = GameObject.Find ("Velicoraptors").transform;
		newvelco.name = "Velicoraptor";
		
		Destroy (gameObject);
		}
	}
	

	
}
