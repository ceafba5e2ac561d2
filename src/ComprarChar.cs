/*
 * Runs a character shop on top of PlayerPrefs: it loads the coin balance and the per-character
 * unlock flags, shows the balance every physics tick, and lets UI calls select an unlocked
 * character or buy a locked one, writing each change straight back under the same keys.
 */
using System;

[Serializable]
public class ComprarChar : UnityEngine.MonoBehaviour
{
	public int dinheiro;

	public UnityEngine.UI.Text dinheirotxt;

	public int PlayerSelecionado;

	public int[] PlayerAberto;

	public int[] PlayerValue;

	public UnityEngine.GameObject[] Players;

	public UnityEngine.GameObject target;

	// Use this for initialization
	public virtual void Start()
	{
		this.dinheiro = UnityEngine.PlayerPrefs.GetInt("Coins");
		this.PlayerSelecionado = 1;
		// Character 1 is marked unlocked before the read loop, so it always loads as 1; slot 0 is
		// never read, and a missing key reads as 0, meaning locked.
		UnityEngine.PlayerPrefs.SetInt("PlayerAberto1", 1);
		for (int i = 1; i < this.PlayerAberto.Length; i++)
		{
			this.PlayerAberto[i] = UnityEngine.PlayerPrefs.GetInt("PlayerAberto" + i);
		}
	}

	public virtual void FixedUpdate()
	{
		this.dinheirotxt.text = this.dinheiro.ToString("0");
	}

	public virtual void Select(int selec)
	{
		if (this.PlayerAberto[selec] == 1)
		{
			this.PlayerSelecionado = selec;
			UnityEngine.PlayerPrefs.SetInt("PlayerSelecionado", selec);
		}
	}

	public virtual void Comprar(int buy)
	{
		// Example: with 500 coins, PlayerValue[2] at 300 and slot 2 locked, the balance drops to
		// 200 and is saved as Coins, and PlayerAberto2 is set to 1.
		if (this.PlayerAberto[buy] == 0 && this.dinheiro >= this.PlayerValue[buy])
		{
			this.dinheiro -= this.PlayerValue[buy];
			UnityEngine.PlayerPrefs.SetInt("Coins", this.dinheiro);
			this.PlayerAberto[buy] = 1;
			UnityEngine.PlayerPrefs.SetInt("PlayerAberto" + buy, 1);
		}
	}

}
