/*
 * Before each cull, replaces the camera's near plane with an oblique plane that passes through the
 * plane transform's position and faces world down.
 */
using UnityEngine;

[System.Serializable]
public class ObliqueNear : MonoBehaviour
{
	public Transform plane;
	
	public Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
	{
		// q is the clip-space corner chosen by the signs of the plane's x and y, mapped back into
		// view space.
		Vector4 q = projection.inverse * new Vector4(
			Mathf.Sign(clipPlane.x),
			Mathf.Sign(clipPlane.y),
			1.0f,
			1.0f
		);
		Vector4 c = clipPlane * (2.0f / (Vector4.Dot (clipPlane, q)));
		// Indices 2, 6, 10 and 14 form the third row in Unity's column-major layout, and that row
		// becomes the scaled plane minus the fourth row.
		projection[2] = c.x - projection[3];
		projection[6] = c.y - projection[7];
		projection[10] = c.z - projection[11];
		projection[14] = c.w - projection[15];
		
		return projection;
	}
	
	void OnPreCull()
	{
		Matrix4x4 projectionMatrix = GetComponent<Camera>().projectionMatrix;
		Matrix4x4 worldToCameraMatrix = GetComponent<Camera>().worldToCameraMatrix;

		Vector3 viewPosition = worldToCameraMatrix.MultiplyPoint (plane.position);
		Vector3 viewDirection = worldToCameraMatrix.MultiplyVector (-Vector3.up);
		viewDirection.Normalize ();
		Vector4 clipPlane = (Vector4)viewDirection;
		clipPlane.w = -Vector3.Dot (viewDirection, viewPosition);
		
		GetComponent<Camera>().projectionMatrix = CalculateObliqueMatrix(projectionMatrix, clipPlane);
	}
}
