using UnityEngine;

/// <summary>
/// The HUD's energy bar and life bar. The fighters write their Ki to energy and their vida to life
/// each frame; each bar's x scale shows its value over its maximum, from empty to full.
/// </summary>
[System.Serializable]
public class energybar : MonoBehaviour
{
	public float energy, life;
	public float maxenergy, maxlife;
	public Transform energyBar, lifeBar;

	// After the fighters' Update, so the bars show this frame's values.
	void LateUpdate () {
		Vector3 scale = energyBar.localScale;
		scale.x = Mathf.Clamp(energy / maxenergy, 0, 1);
		energyBar.localScale = scale;

		scale = lifeBar.localScale;
		scale.x = Mathf.Clamp(life / maxlife, 0, 1);
		lifeBar.localScale = scale;
	}
}
