/*
 * Runs three one-time cave events each frame. The keycard is taken from the body when the Body
 * interaction check returns false. A bat sound plays once the player is behind the cave door. A
 * dialogue line plays when the player comes within 2 units of the keycard. A flag for each event
 * keeps it from repeating.
 */
using UnityEngine;

public class CaveControl : MonoBehaviour {
	private InteractionController InteractionControllerScript;
	private CharacterControl CharacterControlScript;
	private GameObject PlayerGO;
	private GameObject keyCardGO;
	private GameObject caveDoor;
	private bool keyCardTaken;
	private bool bats;
	private bool nearDeadGuy;

	public AudioClip batSound;
	public AudioClip deadGuy;
	public AudioClip InteractWithBody;

	private Vector3 batsDirection;

	void Awake () {
		InteractionControllerScript = GameObject.Find ("Character/Interaction").GetComponent<InteractionController> ();
		CharacterControlScript = GameObject.Find ("Character").GetComponent<CharacterControl> ();
		PlayerGO = GameObject.Find ("Character");
		keyCardGO = GameObject.Find ("Cave/Inside/Body/Keycard");
		caveDoor = GameObject.Find ("Cave/Door/Sound");
	}

	void Update () {
		if (!InteractionControllerScript.CheckInteractions ("Body") && !keyCardTaken ) {
			TakeKeyCard ();		
		}
		// A negative dot product puts the player on the back side of the door's facing. The
		// Time.time guard skips the first second.
		if (Vector3.Dot (caveDoor.transform.forward, PlayerGO.transform.position - caveDoor.transform.position) < 0f && !bats && Time.time > 1f) {
			bats = true;
			AudioManager.Play (batSound, PlayerGO.transform, 1.0f, false);		
		}
		if (keyCardGO != null && !nearDeadGuy && Vector3.Distance (PlayerGO.transform.position, keyCardGO.transform.position) < 2.0f) {
			nearDeadGuy = true;
			AudioManager.Play (deadGuy, PlayerGO.transform, 1.0f, false, "Dialogue");
		}
	}

	void TakeKeyCard(){
		keyCardTaken = true;
		CharacterControlScript.GotKeyCard ("RadioStation");
		Destroy (keyCardGO);
	}
}
