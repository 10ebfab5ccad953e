/*
 * Character controller driven by the cursor object. Each physics step it walks toward the cursor's
 * x, or jumps straight to the cursor in god mode, then picks an animator state and plays
 * randomised footsteps. Interactif triggers set the object that sendAction messages, and animator
 * state 2 hands movement to MoveEchelle. Teleports move the cursor as well so the player does not
 * walk back, and falling to y -100 or below resets everything to Spawn.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	
	public GameObject curseur;

    /// <summary>
    /// Units moved per FixedUpdate step through MoveTowards, not units per second.
    /// </summary>
    private const float DEFAULT_SPEED = 0.06f;
    private const float BOAT_SPEED = 0.09f;    
    private const float EMEU_SPEED = 0.1f;

    GameObject haloPlayer;

    /// <summary>
    /// Facing direction, 1 or -1, written straight into localScale.x, which replaces any other x
    /// scale magnitude.
    /// </summary>
    int sens;
    public bool act;
    bool godMode;
    CameraFollow sCam;
    float speed;
    GameObject cam;

	public Animator anim;
    public int default_state;
	public int state;
    public PolygonCollider2D collider;

    public Collider2D collMess;

    public AudioSource sonPerso;
    public AudioClip sonMarche;

	public Vector2[] posEchelle;




    // Use this for initialization
    void Start () {
        transform.position = GameObject.Find("Spawn").transform.position;

        haloPlayer = GameObject.Find("halo-player-interact");

        curseur = GameObject.Find("MouseCursor");
        cam = GameObject.Find ("Main Camera");
        sCam = cam.GetComponent<CameraFollow>();

        speed = DEFAULT_SPEED;

        sens = 1;
        default_state = 0;

        state = 0;
        act = false;
        godMode = false;
    }
	
	// Update is called once per frame
	void Update () {

        // While controls are not locked at -1, a left or right click sets them to 0, which is the
        // value MouseCursor needs before it moves the cursor.
        if (Config.controls != -1) {
            if (Input.GetMouseButtonDown (0) || Input.GetMouseButtonDown (1)) {
				Config.controls = 0;
			}
		}

        if (Input.GetKeyDown(KeyCode.G))
        {
            toggleGod(!godMode);
        }

		if(isOOB()){
            Reset();
            print("RESET");
		}
    }

	void FixedUpdate(){

        

		Vector2 posCurseur = curseur.transform.position;

        // Only x is taken from the cursor, so outside god mode the player keeps its own height and
        // gravity holds it down.
        Vector2 posCurs = new Vector2(posCurseur.x, transform.position.y);

        // Si Godmode -> le joueur suit sa position Y
        // Si Pas GodMode -> il reste au sol
        if (godMode) {
            posCurs = new Vector2(posCurseur.x, posCurseur.y);

            // Teleport also moves the cursor, so in god mode player and cursor stay together.
            Teleport (new float[2] {posCurs.x, posCurs.y});
        }else {
            MoveMouse(posCurs);
        }

        // Walking logic runs for states 0, 1 and 6 or above; states 2 to 5 are left as they are,
        // so they are not overwritten here.
        if ((state < 2 && state != 4) || state >= 6)
        {
            // Exact equality works because MoveTowards lands exactly on the target once it is
            // within one speed step.
            if (transform.position.x == posCurseur.x)
            {
                state = default_state;
            }
            else
            {
                print("MOVING");
                // A default state of 6 walks as state 7; every other default walks as state 1.
                if (default_state == 6)
                {
                    state = 7;
                }
                else
                {
                    state = 1;
                }

                // The isPlaying check means a new footstep starts only after the previous one has
                // finished.
                if (sonMarche != null && !sonPerso.isPlaying)
                {
                    float oldP = sonPerso.pitch;
                    // Pitch is kept near the 0.9–1.1 band: inside it moves by up to ±0.15, below
                    // it rises 0.15–0.3, above it falls 0.15–0.3; for example, 0.85 becomes
                    // somewhere in 1.0–1.15.
                    if (oldP > 0.9f && oldP < 1.1f)
                    {

                        float rdn = Random.Range(-0.15f, 0.15f);
                        sonPerso.pitch = oldP + rdn;
                    }
                    else if (oldP <= 0.9f)
                    {
                        float rdn = Random.Range(0.15f, 0.3f);
                        sonPerso.pitch = oldP + rdn;
                    }
                    else if (oldP >= 1.1f)
                    {
                        float rdn = Random.Range(-0.3f, -0.15f);
                        sonPerso.pitch = oldP + rdn;
                    }

                    sonPerso.PlayOneShot(sonMarche, 1f);
                }
            }
        } 

        anim.SetInteger ("state", state);
        
        // MoveEchelle reads posEchelle[1], so echelle must have stored two points before state 2
        // is set.
        if  (state == 2){
			MoveEchelle ();
		}
	}

    public void sendAction() {
        if (act) {
            // collMess is the last Interactif trigger the player entered or stayed in; by default
            // SendMessage requires a receiver, so that object needs an Interaction method.
            collMess.gameObject.SendMessage("Interaction", null);
        }
    }

    public void Interact(bool a)
    {  
        act = a;
        // Also shows or hides the shared interaction halo, which Interactif hides again on exit.
        haloPlayer.GetComponent<SpriteRenderer>().enabled = a;
    }

    
    // MESSAGES
    void OnCollisionEnter2D(Collision2D coll){
		if (coll.gameObject.tag == "Wall") {
            print("Collision : WALL");
            ForceStop();
		}
	}

    void OnCollisionStay2D(Collision2D coll)
    {
        if ((coll.gameObject.tag == "Wall"))
        {
            print("Collision : WALL");

            ForceStop();
        }
    }

    void OnTriggerEnter2D(Collider2D coll) {
        if (coll.gameObject.tag == "Interactif") {
            collMess = coll;
        }
        
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Interactif")
        {
            collMess = coll;
        }
      
    }

    void OnTriggerExit2D(Collider2D coll) {
        coll = null;
    }


    // SPEED MOVE
	void MoveMouse(Vector2 dir){
        

		// MoveTowards moves at most speed units per call and never overshoots; FlipMouse then
		// turns the sprite toward the target.
		transform.position = Vector2.MoveTowards (transform.position, dir, speed);
		FlipMouse (dir.x);
	}


    // STOP FUNCTIONS
    public void ForceStop() {
        // Acts only while the animator shows a state other than 0 or 3. It changes the animator
        // value and not the state field, and the next FixedUpdate writes state back to the
        // animator.
        if (anim.GetInteger("state") != 0 && anim.GetInteger("state") != 3)
        {
            anim.SetInteger("state", default_state);
            sonPerso.Stop();
            // MISE EN SOURDINE DES BRUITS OU FRAMES
            if (curseur.GetComponent<MouseCursor>().isLaunchE == false)
            {

            }

        }
    }

    void FlipMouse(float cursX) {
        Vector3 theScale = transform.localScale;
        // When x values are equal, sens is kept, so a stopped player keeps facing its last
        // direction.
        if (cursX < transform.position.x )
        {
            sens = -1;
        }
        else if (cursX > transform.position.x )
        {
            sens = 1;
        }

        theScale.x = sens;
        transform.localScale = theScale;
    }

	void MoveEchelle(){
        // Locks clicks, removes gravity and disables the collider for the climb, then pins the
        // cursor to posEchelle[1] each step so the player moves toward it on both axes.
        Config.controls = -1;
        toggleGod(true);
		
		print (GetComponent<Rigidbody2D> ().gravityScale);
		collider.enabled = false;
		
		curseur.transform.position = new Vector2 (posEchelle [1].x, posEchelle [1].y);
		MoveMouse (curseur.transform.position);

        // The climb ends only when the y values are exactly equal; then the collider, gravity,
        // clicks and state 0 are restored.
        if (transform.position.y == curseur.transform.position.y)
        { 
			print ("Fin echelle");
            collider.enabled = true;
            toggleGod(false);
            Config.controls = 0;
            state = 0;
        }
	}

	/// <summary>
	/// Private, so it is reachable only from this class or through SendMessage; it accepts exactly
	/// two points and throws otherwise.
	/// </summary>
	void echelle(Vector2[] pos){
		if (pos.Length == 2) {
			posEchelle = pos;
		} else {
			throw new UnityException ("Exception : Echelle() ne prend que 2 positions");
		}
	}



    public void setSpeed(int i) {
        // 0 selects DEFAULT_SPEED, 1 BOAT_SPEED and 2 EMEU_SPEED; any other value falls back to
        // the default.
        switch (i) {
            
            case 0:
                speed = DEFAULT_SPEED;
                break;

            case 1:
                speed = BOAT_SPEED;
                break;
            case 2:
                speed = EMEU_SPEED;
                break;

            default:
                speed = DEFAULT_SPEED;
                break;
        }

    }


    // TP FUNCTIONS
    
    public void Teleport(float[] pos) {
        if (pos.Length != 2) {
            throw new UnityException ("Teleport : le tableau ne prend que 2 pos");
        }
        
		float x = pos[0];
		float y = pos[1];

        Vector2 nPos = new Vector2(x, y);
        transform.position = nPos;
        curseur.transform.position = nPos;
    }
    
    /// <summary>
    /// Like Teleport, but it also moves the camera and the Soleil object so each keeps its current
    /// offset from the player. Example: player at x 10, camera at 12, target x 0; the player is
    /// left of the camera, so the camera goes to 0 + 2 = 2.
    /// </summary>
    public void ForceTeleport(float[] pos) {
        if (pos.Length != 2) {
            throw new UnityException ("Teleport : le tableau ne prend que 2 pos");
        }

        float x = pos[0];
        float y = pos[1];
		float objX = x;
		float objY = y;

        float spX = x;
        float spY = y;

        float camDistX; 
        float camDistY;

        float sunDistX;
        float sunDistY;

        GameObject cam = GameObject.Find("Main Camera");
        GameObject sun = GameObject.Find("Soleil");


        camDistX = transform.position.x - cam.transform.position.x;
        camDistY = transform.position.y - cam.transform.position.y;

        sunDistX = transform.position.x - sun.transform.position.x;
        sunDistY = transform.position.y - sun.transform.position.y;

        // The sign is chosen by comparison so that adding or subtracting the absolute distance
        // reproduces the signed offset; equal coordinates put the object exactly on the target.
        if(transform.position.x > cam.transform.position.x) {
            objX = x - Mathf.Abs(camDistX);
        }else if (transform.position.x < cam.transform.position.x) {
            objX = x + Mathf.Abs(camDistX);
        }

        if (transform.position.y > cam.transform.position.y) {
            objY = y - Mathf.Abs(camDistY);
        } else if (transform.position.y < cam.transform.position.y) {
            objY = y + Mathf.Abs(camDistY);
        }


        if (transform.position.x > sun.transform.position.x) {
            spX = x - Mathf.Abs(sunDistX);
        } else if (transform.position.x < sun.transform.position.x) {
            spX = x + Mathf.Abs(sunDistX);
        }

        if (transform.position.y > sun.transform.position.y) {
            spY = y - Mathf.Abs(sunDistY);
        } else if (transform.position.y < sun.transform.position.y) {
            spY = y + Mathf.Abs(sunDistY);
        }

        Vector3 camPos = new Vector3(objX,objY, cam.transform.position.z);
        cam.transform.position = camPos;

        Vector3 sunPos = new Vector3(spX, spY, sun.transform.position.z);
        sun.transform.position = sunPos;

        Vector2 nPos = new Vector2(x, y);
        transform.position = nPos;
        curseur.transform.position = nPos;
    }

    // RESET FUNCTIONS
    void Reset() {
        // Also undoes climb settings: the collider is re-enabled, god mode and its zero gravity
        // are turned off, and speed and state go back to their defaults.
        Vector3 pos = GameObject.Find("Spawn").transform.position;
        transform.position = pos;
        curseur.transform.position = pos;
        if (!collider.enabled) {
            collider.enabled = true;
        }
        speed = DEFAULT_SPEED;
        state = 0;
        toggleGod(false);
    }

    bool isOOB() {
        return (transform.position.y <= -100);
    }

    // FEATURES
    void superSpeed() {

        float slow = DEFAULT_SPEED;
        float boatS = 0.5f;

        if (speed == slow)
        {
            speed = boatS;
        }
        else {
            speed = slow;
        }

        print("SUPERSPEED :" + speed);
    }

    void PrintPos()
    {
        print(transform.position.ToString());
    }

    // GOD MODE

    void toggleGod(bool b) {
        // Gravity scale 0 in god mode keeps the body from falling while it is placed at the
        // cursor; leaving god mode always sets it to 2.
        godMode = b;
        if (godMode) {
            this.GetComponent<Rigidbody2D>().gravityScale = 0;
        } else {
            this.GetComponent<Rigidbody2D>().gravityScale = 2;
        }
    }




}
