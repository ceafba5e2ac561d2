/*
 * Shows the integer stored under the PlayerPrefs key inimigosmortos in a UI Text, re-reading it
 * each physics step so changes made elsewhere show up.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ContadorInimigosMortos : MonoBehaviour
{
	public int cont;
	public Text continterf;
	
	public void  Start (){
		
		cont = PlayerPrefs.GetInt("inimigosmortos");

		continterf.text = cont.ToString();
	}
	
	public void  FixedUpdate (){
		cont = PlayerPrefs.GetInt("inimigosmortos");
		
		continterf.text = cont.ToString();
	}
	}
