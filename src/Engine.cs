/*
 * Plays engine sound from a rev timer that rises with throttle, falls twice as fast at zero and
 * four times as fast below zero, clamped to 0 to 5. The timer picks one of three gear clips,
 * swapped and restarted only on change. Pitch blends the position within the gear band with
 * wheel-spin-scaled throttle and random jitter.
 */
using System.Collections;
using UnityEngine;

public class Engine : MonoBehaviour
{
#region Inspector
    public Rigidbody wheel;
    public AudioClip[] gears;
    public AudioClip switchGear;
#endregion
    private AudioSource engineSource;
    public bool throttle;
    private float time;
    /// <summary>
    /// Starts at -1 so the first Update always assigns and plays a clip.
    /// </summary>
    private int currentGear = -1;
    private const float minTime = 0.5f;
    private Bike bike;
    private float throttleRandom;
    
	protected void Start() {
		engineSource = gameObject.AddComponent<AudioSource>();
		engineSource.loop = true;
		bike = GetComponent<Bike>();
	}
	
	protected void Update() {
	    if (Effects.GetEnabled()) {
			engineSource.volume = 1.0f;
		} else {
			engineSource.volume = 0.0f;
		}
		if (Time.frameCount%20==0) throttleRandom = Random.Range(0.8f, 1.2f);
        
        // Wheel spin about x divided by 50, capped at 1; full spin at throttle 1 lerps to 1.2,
        // times the jitter refreshed every 20 frames.
        float normRevolutions = Mathf.Min(1, Mathf.Abs(wheel.angularVelocity.x)/50);
		float normalizedThrottle = Mathf.Lerp(0.5f, 1.2f, (normRevolutions*bike.throttle))*throttleRandom;
		if (bike.throttle>0) {
            time += Time.deltaTime;
        } else if (bike.throttle == 0) {
            time -= Time.deltaTime*2;
	    } else {
			time -= Time.deltaTime * 4;
		}
        if (time<0) time = 0;
        else if (time>5) time = 5;
		
		int newGear = 0;
		float minRange = 0;
		float maxRange = 1;
		if (time < 0.2f) {
			newGear = 0;
			minRange = 0;
			maxRange = 0.2f;
		} else if (time<2) {
			newGear = 1; 
			minRange = 0.2f;
			maxRange = 2.0f;
		} else {
			newGear = 2;
			minRange = 2.0f;
			maxRange = 4;
		}
		// For time 1.1, gear 1 gives a = 0.9 / 1.8 = 0.5 and pitch 0.75; with normalizedThrottle 1
		// the final pitch is (0.75 + 2) / 3, about 0.92. In gear 2, a exceeds 1 past 4 seconds,
		// and Lerp caps pitch at 1.
		float a = (time - minRange)/(maxRange - minRange);
		float pitch = Mathf.Lerp(0.5f, 1, a);
		float finalPitch = (pitch + 2*normalizedThrottle)/3;
		
		if (currentGear != newGear) {
			currentGear = newGear;
			// Gears needs at least three clips, one per gear index.
			engineSource.clip = gears[currentGear];
			engineSource.Play();
		}
		engineSource.pitch = Mathf.Lerp(engineSource.pitch, finalPitch, Time.deltaTime*2);
	}
	
	IEnumerator checkGear() {
		float currentVelocity = 0;
		float avs = 0;
		while (true) {
			float angularVelocity = wheel.angularVelocity.magnitude;
            currentVelocity = Mathf.SmoothDamp(currentVelocity, angularVelocity, ref avs, 0.2f);
            yield return new WaitForEndOfFrame();
        }
	}
}
