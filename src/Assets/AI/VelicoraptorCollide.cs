using UnityEngine;

// This script is attached to the collision gameobject that is a child to Velociraptor / AI

public class VelicoraptorCollide : MonoBehaviour {
	
	public string collisionobject;
	private VelicoraptorBehavior destroyobjectscript;
	private bool firstrun = true;
	
	void Awake()
	{
		destroyobjectscript = (VelicoraptorBehavior)transform.parent.gameObject.GetComponent(typeof(VelicoraptorBehavior));
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Only the most recent trigger name is kept; leaving any trigger clears it to null.
		collisionobject = other.gameObject.name;
	}
	
	void Update()
	{
		if (firstrun)
		{
		// This runs only on the first frame, so the spawn check happens once per raptor.
		destroyobjectscript.DestroyOnCreate ();
		}
		firstrun = false;
	}
	
	void OnTriggerExit(Collider other)
	{
		collisionobject = null;
	}
	
}
