/*
 * Keeps this GameObject alive when a new scene loads.
 */
using UnityEngine;

[System.Serializable]
public class DontDestroy : MonoBehaviour
{
	public void  Awake()
	{
		DontDestroyOnLoad (this.transform.gameObject);
	}
	}
