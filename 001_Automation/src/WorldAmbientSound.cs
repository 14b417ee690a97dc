/*
 * Plays its AudioSource only while the MainCamera-tagged object is within the source's
 * maxDistance, checking about every 0.1 s on the TimeManager master clock, and mutes it whenever
 * sounds are disabled or that clock is paused.
 */
using UnityEngine;

public class WorldAmbientSound :MonoBehaviour {

	protected AudioSource myAudioSource;
	protected Transform myListener;
	protected float maxDistance;
	protected float nextUpdateTime = -1;
	
	void Start() {
		myAudioSource = gameObject.GetComponent<AudioSource>();
		myListener = GameObject.FindGameObjectWithTag("MainCamera").transform;
		maxDistance = myAudioSource.maxDistance;
		nextUpdateTime = TimeManager.Instance.MasterSource.TotalTime;
	}
		
	void Update() {
		myAudioSource.mute = !GameAudioManager.Instance.SoundsEnabled || TimeManager.Instance.MasterSource.IsPaused;

		float totalTime = TimeManager.Instance.MasterSource.TotalTime;
		if ( totalTime > nextUpdateTime ) {
			// Integer Random.Range excludes 4, so the gap is 0.1 to 0.148 s; for example, a roll
			// of 2 gives 0.132 s.
			nextUpdateTime = totalTime + 0.1f + Random.Range(0,4) * 0.016f;  // Add some jitter
			float sqrDistance = Vector3.SqrMagnitude( myListener.position - transform.position );
			if ( sqrDistance <= maxDistance * maxDistance ) {
				if ( !myAudioSource.isPlaying ) {
					myAudioSource.Play();
				}
			} else if ( myAudioSource.isPlaying ) {
				myAudioSource.Stop();
			}
		
		}
	}
}
