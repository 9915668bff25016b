/*
 * Each frame, measures where this sound lies relative to the main camera's view and sets the
 * low-pass and high-pass cutoffs and the volume from that angle.
 */
using UnityEngine;

[RequireComponent(typeof(AudioHighPassFilter))]
[RequireComponent(typeof(AudioLowPassFilter))]
public class AngleCalculator : MonoBehaviour
{
    private GameObject target;
	public float angle;
	
	private float lowPassValue; 
	private float highPassValue; 
	private Vector3 targetDir;
	private Vector3 forward;
	
	public float low_pass_thres = 5000;
	public float high_pass_thres = 200;
	
	
    void Awake ()
	{
		target = GameObject.Find("Main Camera");
	}			

    void Update ()
    {
		AngleCalc();
    }
	
	public void AngleCalc()
	{
		targetDir = target.transform.position - transform.position;
		forward = target.transform.forward;
		angle = Vector3.Angle(targetDir, forward);
		// The vector runs from the source to the camera, so a source straight ahead gives 180 and,
		// once flipped, 0. A source behind the camera ends up at 180.
		angle = 180 - angle;

		// At 0° the low-pass cutoff is 10000 and the high-pass is 0. At 180° they reach
		// low_pass_thres (5000) and high_pass_thres (200).
		lowPassValue = 10000 - angle * ((10000-low_pass_thres) / 180);
		highPassValue = angle * (high_pass_thres/180);
		
		ChangeVolume(angle);
		
		
		gameObject.GetComponent<AudioLowPassFilter>().cutoffFrequency = lowPassValue;
		gameObject.GetComponent<AudioHighPassFilter>().cutoffFrequency = highPassValue; 
	}
	
	private void ChangeVolume (float angle)
	{	
		if (gameObject.tag != "Footstep"){
		float currentVolume = GetComponent<AudioScript>().currentVolume;
		
		if (angle > 90){
		// Volume drops linearly past 90°: at 135° it is 0.75 × currentVolume and at 180° it is 0.5
		// ×.
		GetComponent<AudioSource>().volume = currentVolume * (1 + ((90 - angle) / 180));
		}
		else
		{
		GetComponent<AudioSource>().volume = currentVolume;
		}
		}
	}
}
