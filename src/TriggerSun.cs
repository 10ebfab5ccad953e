using UnityEngine;

/// <summary>
/// When the player enters, tells Main to use sun state iSun, which Soleil picks up on its next
/// frame.
/// </summary>
public class TriggerSun : MonoBehaviour {

	public GameObject main;
	public GameObject sun;
	public int iSun;
	// Use this for initialization
	void Start () {
		main = GameObject.Find("Main");
		sun = GameObject.Find("Soleil");
	}

	//trigger permettant de changer l'etat du soleil à un endroit du niveau
	void OnTriggerEnter2D(Collider2D hit){
		if (hit.gameObject.tag == "Player"){
			main.GetComponent<Main>().setISun(iSun);
			print("CHANGE SUN - "+iSun);
		}
	}
}
