using System;

/// <summary>
/// Character preview and selection screen, with lock overlays per index. Only index 7 has a money
/// unlock overlay.
/// </summary>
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
		// Show character 1 first, matching PlayerSelecionado.
		this.obj = UnityEngine.Object.Instantiate(this.Players[1], this.target.transform.position, this.transform.rotation);
		int a1 = 1;
		for (; a1 < this.PlayerAberto.Length; a1++)
		{
			this.PlayerAberto[a1] = UnityEngine.PlayerPrefs.GetInt("PlayerAberto" + a1);
		}
		// Wait briefly before the Find calls below, so they run after the first frame has started.
		yield return new UnityEngine.WaitForSeconds(0.01f);
		int a2 = 1;
		while (a2 < this.PlayerAberto.Length)
		{
			this.unlockers[a2] = UnityEngine.GameObject.Find("Unlock" + a2);
			if (this.PlayerSelecionado != a2)
			{
				// Find only returns active objects, so each overlay is looked up before being
				// hidden.
				this.unlockers[a2].active = false;
			}
			a2++;
		}
		int a3 = 7;
		this.unlockersMoney[a3] = UnityEngine.GameObject.Find("UnlockMoney" + a3);
		if (this.PlayerSelecionado != a3)
		{
			this.unlockersMoney[a3].active = false;
		}
		int a4 = 1;
		while (a4 < this.PlayerAberto.Length)
		{
			this.names[a4] = UnityEngine.GameObject.Find("Name" + a4);
			if (this.PlayerSelecionado == a4)
			{
				this.names[a4].active = true;
			}
			else
			{
				this.names[a4].active = false;
			}
			a4++;
		}
		yield break;
	}

	public virtual void FixedUpdate()
	{
		// Unlock flags are read again every fixed step so purchases made elsewhere show up without
		// reopening this screen.
		for (int num = 1; num < this.PlayerAberto.Length; num++)
		{
			this.PlayerAberto[num] = UnityEngine.PlayerPrefs.GetInt("PlayerAberto" + num);
		}
		for (int num = 1; num < this.PlayerAberto.Length; num++)
		{
			if (num == this.PlayerSelecionado && this.PlayerAberto[num] == 1)
			{
				if (this.unlockers[num])
				{
					this.unlockers[num].active = false;
					UnityEngine.Debug.Log("a" + num);
				}
				if (this.unlockersMoney[7])
				{
					this.unlockersMoney[7].active = false;
				}
			}
		}
	}

	/// <summary>
	/// The preview always changes, but the choice is saved only if the character is owned.
	/// </summary>
	public virtual void Select(int selec)
	{
		if (this.obj)
		{
			// Remove the old preview so only one model is on the stage.
			UnityEngine.Object.Destroy(this.obj);
		}
		this.PlayerSelecionado = selec;
		if (this.PlayerAberto[selec] == 1)
		{
			UnityEngine.PlayerPrefs.SetInt("PlayerSelecionado", this.PlayerSelecionado);
		}
		this.obj = UnityEngine.Object.Instantiate(this.Players[selec], this.target.transform.position, this.transform.rotation);
		for (int num = 1; num < this.PlayerAberto.Length; num++)
		{
			if (this.PlayerSelecionado == num)
			{
				this.names[num].active = true;
			}
			else
			{
				this.names[num].active = false;
			}
		}
		for (int num = 1; num < this.PlayerAberto.Length; num++)
		{
			if (this.PlayerSelecionado != num)
			{
				this.unlockers[num].active = false;
			}
			if (this.PlayerSelecionado != 7)
			{
				this.unlockersMoney[7].active = false;
			}
			// A lock overlay shows only on the selected character, and only while that character
			// is still locked.
			if (this.PlayerSelecionado == num && this.PlayerAberto[num] == 0)
			{
				this.unlockers[num].active = true;
			}
			if (this.PlayerAberto[num] == 1)
			{
				this.unlockers[num].active = false;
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
