/*
 * Raising shakeNow starts a coroutine that, every frame for shakeTime seconds, places the object
 * at a random point within shakeDist of where it stood. When the time is up, it restores that
 * position.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class CameraShake : MonoBehaviour {
	public bool shakeNow;
	public float shakeTime;
	public float shakeDist;
	public Vector3 neutralPos;
	public void Update() {
		if (shakeNow) {
			shakeNow = false;
			StartCoroutine(Shake(shakeTime, shakeDist));
		}
	}

	public IEnumerator Shake(float shakeTime, float shakeDistance) {
		float startTime = Time.time;
		neutralPos = transform.position;
		while (Time.time < (startTime + shakeTime)) {
			transform.position = neutralPos + Random.insideUnitSphere * shakeDistance;
			yield return null;
		}
		transform.position = neutralPos;
	}

	public void Main() {}
}
