/*
 * Shakes this object's position for shakeTime seconds whenever shakeNow is raised, then puts it
 * back where the shake began. The jitter is applied only while func is true, and endshake clears
 * func.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class CameraChargeShake : MonoBehaviour {
	public bool shakeNow;
	public float shakeTime;
	public float shakeDist;
	public Vector3 neutralPos;
	public bool func;
	public void Update() {
		if (shakeNow) {
			// Cleared before starting the coroutine, so one request starts exactly one shake.
			shakeNow = false;
			StartCoroutine(Shake(shakeTime, shakeDist));
		}
	}

	public IEnumerator Shake(float shakeTime, float shakeDistance) {
		float startTime = Time.time;
		neutralPos = transform.position;
		while (Time.time < (startTime + shakeTime)) {
			if (func)
				transform.position = neutralPos + Random.insideUnitSphere * shakeDistance;
			yield return null;
		}
		transform.position = neutralPos;
	}

	public void endshake() {
		func = false;
	}

	public void Main() {}
}
