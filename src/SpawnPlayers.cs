/*
 * On start, reads the saved character index from PlayerPrefs and instantiates the matching Player
 * prefab at this object's position and rotation.
 */
using UnityEngine;

[System.Serializable]
public class SpawnPlayers : MonoBehaviour {
	public int PlayerSelecionado;
	/// <summary>
	/// The array has 16 slots, but spanwplayerSelected only tests indices 0 to 9.
	/// </summary>
	public GameObject[] Player = new UnityEngine.GameObject[16];
	
	 void Start () {
		// GetInt returns 0 for a key that was never saved, so in that case Player[0] is spawned.
		PlayerSelecionado = PlayerPrefs.GetInt("PlayerSelecionado");
		spanwplayerSelected();
	}

	void Update () {
	
	}

	/// <summary>
	/// At most one test can match, so one copy is spawned; for example, an index of 3 spawns
	/// Player[3], and a value outside 0 to 9 spawns nothing.
	/// </summary>
	public void spanwplayerSelected(){
		if (PlayerSelecionado ==0 ) Instantiate(Player[0], this.transform.position, this.transform.rotation);
		if (PlayerSelecionado ==1 ) Instantiate(Player[1], this.transform.position, this.transform.rotation);
		if (PlayerSelecionado ==2 ) Instantiate(Player[2], this.transform.position, this.transform.rotation);
		if (PlayerSelecionado ==3 ) Instantiate(Player[3], this.transform.position, this.transform.rotation);
		if (PlayerSelecionado ==4 ) Instantiate(Player[4], this.transform.position, this.transform.rotation);
		if (PlayerSelecionado ==5 ) Instantiate(Player[5], this.transform.position, this.transform.rotation);
		if (PlayerSelecionado ==6 ) Instantiate(Player[6], this.transform.position, this.transform.rotation);
		if (PlayerSelecionado ==7 ) Instantiate(Player[7], this.transform.position, this.transform.rotation);
		if (PlayerSelecionado ==8 ) Instantiate(Player[8], this.transform.position, this.transform.rotation);
		if (PlayerSelecionado ==9 ) Instantiate(Player[9], this.transform.position, this.transform.rotation);
	}
}
