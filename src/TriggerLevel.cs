/*
 * When an object tagged Player enters this trigger, passes newLevelCurr to Main's setLevelNum.
 */
using UnityEngine;

public class TriggerLevel : MonoBehaviour {

	private Main refMain;
	public int newLevelCurr;
	// Use this for initialization
	void Start () {
		refMain = GameObject.Find("Main").GetComponent<Main>();
	}

	void OnTriggerEnter2D(Collider2D hit){
		
		
		if (hit.gameObject.tag == "Player"){			
			refMain.setLevelNum(newLevelCurr);
		}
	}
}
