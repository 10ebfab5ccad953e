using UnityEngine;
using System.Collections;

/// <summary>
/// On player entry, sends the target position to the player, either directly, forced, or after
/// starting an animation.
/// </summary>
public class TP : MonoBehaviour {

	public float posX;
	public float posY;
	public bool forceTp;
	public bool isAnim;
	public float seconds;
	public int state;
	public Animator anim;
	// Use this for initialization
	void Start () {
		anim = GameObject.Find("Player").GetComponent<Animator>();
	}
	
	//envoi la position de cette objet au joueur afin de le teleporter
	void OnTriggerEnter2D(Collider2D hit){
		
		
		if (hit.gameObject.tag == "Player"){		

			// The position is passed as a two-element array of x and y, which the player's
			// Teleport handlers receive.
			float[] pos = new float[] {posX,posY};
			if(!forceTp){
				if(!isAnim){
					// DontRequireReceiver means nothing happens without error if the player has no
					// Teleport method.
					hit.transform.gameObject.SendMessage("Teleport",pos,SendMessageOptions.DontRequireReceiver);
				}else{

					StartCoroutine(WaitAnim(hit,pos,seconds));
				}
			}else{
				hit.transform.gameObject.SendMessage("ForceTeleport",pos,SendMessageOptions.DontRequireReceiver);
			}

		}
	}

	IEnumerator WaitAnim(Collider2D hit, float[] pos, float sec){
		//le joueur perd le controle à l'arrivée de quelque part et le recupere apres la fin de l'animation
		Config.controls = -1;
		print (state);
		// The animation state is set before teleporting, so it plays from the moment of arrival.
		anim.SetInteger("state",state);
		hit.transform.gameObject.SendMessage("Teleport",pos,SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(sec);
		print("wait for "+sec+"s");
		Config.controls = 0;
	}


}
