/*
 * Replays an ambient sound repeatedly, waiting a random delay between delayMin and delayMax before
 * each replay.
 */
using UnityEngine;

public class AudioSpaceAmbient : MonoBehaviour {
	public AudioSource sfxAudioSource;
	public float delayMax;
	public float delayMin;
	public float delay;

	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {
		Loop();
	}


	void Loop() {
		if (!sfxAudioSource.isPlaying) {
			sfxAudioSource.PlayDelayed(delay);
			// The first play uses the inspector's delay; each play then draws the delay for the
			// next one.
			delay = UnityEngine.Random.Range(delayMin, delayMax);
		}
	}


}
