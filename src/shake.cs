/*
 * Shakes its transform. Shake records the current pose and sets the intensity to 0.1. Each Update
 * then places the position at a random point within a sphere of that radius around the origin and
 * jitters each rotation quaternion component by up to 3% of the intensity.
 */
using UnityEngine;
using System;

[Serializable]
public class shake : MonoBehaviour {

	public Vector3 originPosition;

    public Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;


   public virtual void Update()
    {
        if (shake_intensity > 0)
        {
            transform.position = originPosition + UnityEngine.Random.insideUnitSphere * shake_intensity;
            this.transform.rotation = new Quaternion(
                originRotation.x + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .03f,
                originRotation.y + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .03f,
                originRotation.z + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .03f,
                originRotation.w + UnityEngine.Random.Range(-shake_intensity, shake_intensity) * .03f);
            // The decay is per frame, not per second, so 0.1 / 0.0015 gives about 67 frames of
            // shaking regardless of frame rate.
            shake_intensity -= shake_decay;
        }
    }

   public virtual void Shake()
    {
        
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = .1f;
        shake_decay = 0.0015f;
    }
}
