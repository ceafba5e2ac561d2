/*
 * Scrolls the main texture sideways; the offset is Time.time divided by scrollSpeed, so a smaller
 * scrollSpeed scrolls faster.
 */
using UnityEngine;

[System.Serializable]
public class lavamove : MonoBehaviour {

	public float scrollSpeed = 0.5F;
	public Renderer rend;
	
	void Start() {

		rend = GetComponent<Renderer>();
	}
	
	void Update() {
		float offset = Time.time / scrollSpeed;
		rend.material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));

	}
	
}
