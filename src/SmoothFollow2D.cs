/*
 * Eases this object toward the target's x and y each frame with Mathf.SmoothDamp, leaving z
 * unchanged. The velocity field keeps each axis's current speed from one frame to the next, which
 * SmoothDamp needs for continuous motion.
 */
using UnityEngine;
[System.Serializable]
public class SmoothFollow2D : MonoBehaviour {

    public Transform target;
    public float smoothTime = 0.3f;
    private Transform thisTransform;
    private Vector2 velocity;
    // Use this for initialization
    void Start()
    {
        thisTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        float newPosX = Mathf.SmoothDamp(thisTransform.position.x, target.position.x, ref velocity.x, smoothTime);
        thisTransform.position = new Vector3(newPosX, thisTransform.position.y, thisTransform.position.z);
        // The x result is written back before y is damped, so this read already sees the new x.
        float newPosY = Mathf.SmoothDamp(thisTransform.position.y, target.position.y, ref velocity.y, smoothTime);
        thisTransform.position = new Vector3(thisTransform.position.x, newPosY, thisTransform.position.z);
    }
}
