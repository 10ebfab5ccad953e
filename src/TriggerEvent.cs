using UnityEngine;

/// <summary>
/// Asks Main to run event eventN, automatically on player contact when isAuto is set.
/// </summary>
public class TriggerEvent : MonoBehaviour {

	public bool isAuto;
	public bool done;
	private GameObject main;
	public Sprite playerHd;
	public Sprite pnjHd;
	public Animation animPnjHd;
	public Animation animBulleParle;
	public int eventN;
	// Use this for initialization
	void Start () {
		main = GameObject.Find("Main");
	}
	
	//on se pose en arg pas besoin de l'activer, on collisinne et c'est fait
	void OnTriggerEnter2D(Collider2D hit){
		// done is not changed here, so an automatic event repeats on each entry unless something
		// else sets it.
		if (hit.gameObject.tag == "Player" && isAuto && !done){
			Interaction();
		}
	}

	public void Interaction(){
		main.GetComponent<Main>().LaunchEvent(eventN);
	}

}
