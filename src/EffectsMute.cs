/*
 * Each frame mutes or unmutes this object's audio source from the cached effects setting.
 */
using UnityEngine;

public class EffectsMute : MonoBehaviour {
	AudioSource source;
	
	public void Start() {
		source = audio;
	}
	
	public void Update() {
		if (source)
    		if (Effects.GetEnabled()) {
    			source.volume = 1.0f;
    		} else {
    			source.volume = 0.0f;
    		}
    }
}
