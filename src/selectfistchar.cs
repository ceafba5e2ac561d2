using System;

[Serializable]
public class selectfistchar : UnityEngine.MonoBehaviour
{
	// Use this for initialization
	public virtual void Start()
	{
		// Resets the saved choice to character 1 whenever this scene starts.
		UnityEngine.PlayerPrefs.SetInt("PlayerSelecionado", 1);
	}

}
