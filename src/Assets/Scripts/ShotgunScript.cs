/*
 * On a left click while equipshotgun is set, plays shotSound at this transform and calls
 * takeDamage on the nearest child of "Velicoraptors" that lies within range (30) units and aim
 * (10) degrees of where the object faces.
 */
using UnityEngine;

public class ShotgunScript : MonoBehaviour
{
	public AudioClip shotSound;
	public bool equipshotgun;

	private float range = 30.0f;
	private float aim = 10.0f;

	void Update ()
	{
		if (equipshotgun && Input.GetMouseButtonDown(0))
		{
			AudioManager.Play(shotSound, transform, false);

			VelicoraptorBehavior target = null;
			float closest = range;
			GameObject velicoraptors = GameObject.Find("Velicoraptors");
			if (velicoraptors != null)
			{
				foreach (Transform velicoraptor in velicoraptors.transform)
				{
					float distance = Vector3.Distance(transform.position, velicoraptor.position);
					// closest starts at range, so anything farther is skipped, and "<=" lets a
					// later child at the same distance take the target.
					if (distance <= closest && Vector3.Angle(transform.forward, velicoraptor.position - transform.position) <= aim)
					{
						closest = distance;
						target = velicoraptor.GetComponent<VelicoraptorBehavior>();
					}
				}
			}

			if (target != null)
				target.takeDamage();
		}
	}
}
