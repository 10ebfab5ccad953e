/*
 * Click marker for movement. While Config.controls is 0, a left click moves the curseur object to
 * the clicked world point and makes this sprite fully opaque; it then fades by 0.05 per physics
 * step. While overlapping an object tagged LaucherEvent, it asks the referenced Player to send its
 * action.
 */
using UnityEngine;

public class MouseCursor : MonoBehaviour {

    public bool fade;
    public float posX;
    public float posY;
    public GameObject curseur;
    public GameObject player;
    public SpriteRenderer s;
    public Collider2D c;
    float alpha;
    public GameObject render;

    public bool isLaunchE;


	// Use this for initialization
	void Start () {
        fade = true;

        // Starts at Spawn, the same point Player.Start uses, so the player has no distance to walk
        // when the scene begins.
        transform.position = GameObject.Find("Spawn").transform.position;

        s = GetComponent<SpriteRenderer>();
        alpha = 0;
        s.color = new Color(s.color.r, s.color.g, s.color.b, alpha);

        isLaunchE = false;
	}
	
	// Update is called once per frame
	void Update () {

		if(Config.controls == 0){
	        if (Input.GetMouseButtonDown(0))
	        {
	            Vector3 click = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				
				Vector3 vClick;
				vClick = new Vector3(click.x, click.y,1f);

	            curseur.transform.position = vClick;
	            alpha = 1;
	        }
		}        
	}

    void FixedUpdate() {
        if (alpha > 0 && fade) {

            // From full opacity the alpha reaches about 0 after twenty fixed steps; fade set to
            // false freezes it at its current value.
            alpha -= 0.05f;
        }	
        s.color = new Color(s.color.r, s.color.g, s.color.b, alpha);

    }

   // MESSAGES 
    void OnTriggerEnter2D(Collider2D coll) {
        // The tag must match this exact spelling for events to launch.
        isLaunchE = coll.gameObject.tag == "LaucherEvent";
    }

    void OnTriggerStay2D(Collider2D coll) {
        isLaunchE = coll.gameObject.tag == "LaucherEvent";

        if (isLaunchE) {
            // Runs on every physics step during the overlap; Player.sendAction acts only after
            // Interact(true) has set its act flag.
            player.GetComponent<Player>().sendAction();
        }

    }
		
}
