/*
 * Drives a character-select screen: it spawns a preview model of the chosen character at target,
 * tracks which characters are unlocked through the PlayerAberto keys in PlayerPrefs, and toggles
 * name labels and unlock panels to match. Start finds the label and panel objects by name once,
 * after a short wait, and stores them; Select and FixedUpdate then work only through those stored
 * references. FixedUpdate rereads the unlock keys every tick, so an unlock written to PlayerPrefs
 * elsewhere hides the selected character's panel without a reload.
 */
using System;

[Serializable]
public class SelectChar : UnityEngine.MonoBehaviour
{
	public int PlayerSelecionado;

	public UnityEngine.GameObject[] Players;

	public int[] PlayerAberto;

	public UnityEngine.GameObject[] names;

	public UnityEngine.GameObject[] unlockers;

	public UnityEngine.GameObject[] unlockersMoney;

	public UnityEngine.GameObject target;

	public UnityEngine.GameObject obj;

	// Use this for initialization
	public virtual System.Collections.IEnumerator Start()
	{
		this.PlayerSelecionado = 1;
		// Character 1 is previewed first; obj keeps the instance so Select can destroy it before
		// spawning the next one.
		this.obj = UnityEngine.Object.Instantiate(this.Players[1], this.target.transform.position, this.transform.rotation);
		int i = 1;
		for (; i < this.PlayerAberto.Length; i++)
		{
			this.PlayerAberto[i] = UnityEngine.PlayerPrefs.GetInt("PlayerAberto" + i);
		}
		yield return new UnityEngine.WaitForSeconds(0.01f);
		int unlockIndex = 1;
		while (unlockIndex < this.PlayerAberto.Length)
		{
			// GameObject.Find only returns active objects, so each reference is stored here before
			// its panel is deactivated; unlockers and names must be at least as long as
			// PlayerAberto.
			this.unlockers[unlockIndex] = UnityEngine.GameObject.Find("Unlock" + unlockIndex);
			if (this.PlayerSelecionado != unlockIndex)
			{
				this.unlockers[unlockIndex].active = false;
			}
			unlockIndex++;
		}
		// Only slot 7 has a money unlock panel, so unlockersMoney needs at least eight entries.
		int moneyIndex = 7;
		this.unlockersMoney[moneyIndex] = UnityEngine.GameObject.Find("UnlockMoney" + moneyIndex);
		if (this.PlayerSelecionado != moneyIndex)
		{
			this.unlockersMoney[moneyIndex].active = false;
		}
		int nameIndex = 1;
		while (nameIndex < this.PlayerAberto.Length)
		{
			this.names[nameIndex] = UnityEngine.GameObject.Find("Name" + nameIndex);
			if (this.PlayerSelecionado == nameIndex)
			{
				this.names[nameIndex].active = true;
			}
			else
			{
				this.names[nameIndex].active = false;
			}
			nameIndex++;
		}
		yield break;
	}

	public virtual void FixedUpdate()
	{
		for (int i = 1; i < this.PlayerAberto.Length; i++)
		{
			this.PlayerAberto[i] = UnityEngine.PlayerPrefs.GetInt("PlayerAberto" + i);
		}
		for (int i = 1; i < this.PlayerAberto.Length; i++)
		{
			if (i == this.PlayerSelecionado && this.PlayerAberto[i] == 1)
			{
				if (this.unlockers[i])
				{
					this.unlockers[i].active = false;
					UnityEngine.Debug.Log("a" + i);
				}
				if (this.unlockersMoney[7])
				{
					this.unlockersMoney[7].active = false;
				}
			}
		}
	}

	public virtual void Select(int selec)
	{
		if (this.obj)
		{
			UnityEngine.Object.Destroy(this.obj);
		}
		this.PlayerSelecionado = selec;
		// The preview switches even to a locked character, but only an unlocked one is saved as
		// PlayerSelecionado.
		if (this.PlayerAberto[selec] == 1)
		{
			UnityEngine.PlayerPrefs.SetInt("PlayerSelecionado", this.PlayerSelecionado);
		}
		this.obj = UnityEngine.Object.Instantiate(this.Players[selec], this.target.transform.position, this.transform.rotation);
		for (int i = 1; i < this.PlayerAberto.Length; i++)
		{
			if (this.PlayerSelecionado == i)
			{
				this.names[i].active = true;
			}
			else
			{
				this.names[i].active = false;
			}
		}
		for (int i = 1; i < this.PlayerAberto.Length; i++)
		{
			if (this.PlayerSelecionado != i)
			{
				this.unlockers[i].active = false;
			}
			if (this.PlayerSelecionado != 7)
			{
				this.unlockersMoney[7].active = false;
			}
			// For each slot the later rule wins: a panel shows only for the selected character
			// while it is locked, and any unlocked slot's panel is hidden.
			if (this.PlayerSelecionado == i && this.PlayerAberto[i] == 0)
			{
				this.unlockers[i].active = true;
			}
			if (this.PlayerAberto[i] == 1)
			{
				this.unlockers[i].active = false;
			}
		}
		if (this.PlayerSelecionado == 7 && this.PlayerAberto[7] == 0)
		{
			this.unlockersMoney[7].active = true;
		}
		if (this.PlayerAberto[7] == 1)
		{
			this.unlockersMoney[7].active = false;
		}
	}

}
