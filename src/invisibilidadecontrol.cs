/*
 * Sets the invisi flag on the invisibilidade component of every direct child: invisi turns it on
 * and invisii turns it off.
 */
using UnityEngine;

[System.Serializable]
public class invisibilidadecontrol : MonoBehaviour {



	public void invisi () {

		foreach(Transform child in transform){
			child.GetComponent<invisibilidade>().invisi = true;
		}

	}

	public void invisii () {
		
		foreach(Transform child in transform){
			child.GetComponent<invisibilidade>().invisi = false;
		}
		
	}

}
