using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Event : MonoBehaviour {
    /// <summary>
    /// player and pScript are filled by Start from the object named Player; Parler uses pScript,
    /// while the other sequences look the player up again by name.
    /// </summary>
    private GameObject player;
    private Player pScript;
    /// <summary>
    /// Set by setEvent and read only by ToString in this class; Launch takes its event number as an
    /// argument instead.
    /// </summary>
    public int id;
    /// <summary>
    /// When true, checkEvent passes even after done is set, and Parler leaves its trigger object
    /// active.
    /// </summary>
    public bool repeatable;

    /// <summary>
    /// Within this class only Parler sets this, once its dialogue ends; from then on checkEvent
    /// refuses further runs unless repeatable is true.
    /// </summary>
    public bool done;
    private GameObject cursor;
    /// <summary>
    /// Set true just before a sequence plays its sound and reset to false when BateauIn, BateauOut,
    /// EmeuIn or EmeuOut finish, so a second such sequence started in the meantime skips its own
    /// sound.
    /// </summary>
    private bool sonEnd = false;

    /// <summary>
    /// Assigns id and repeatable without touching done, so a component that has already completed a
    /// non-repeatable event keeps refusing it.
    /// </summary>
    public void setEvent(int i, bool rep)
    {
        id = i;
        repeatable = rep;
    }

    // Use this for initialization
    void Start () {
        
        // If no active object named Player or MouseCursor exists at start, the later uses of these
        // fields fail.
        player = GameObject.Find("Player");
        pScript = player.GetComponent<Player>();
        cursor = GameObject.Find("MouseCursor");
    }
	
    /// <summary>
    /// Returns true when the event may run: always if repeatable, otherwise only while done is
    /// false. Example: repeatable false and done true gives false, so Launch skips the case.
    /// </summary>
    public bool checkEvent(int i)
    {
        return (repeatable || (!done));
    }

	/// <summary>
	/// Dispatches on i, and each case does its work only when checkEvent allows it.
	/// Player.Interact(false) runs first for every i, including numbers that match no case.
	/// </summary>
	public void Launch (int i) {

        player.GetComponent<Player>().Interact(false);

        switch (i)
        {
            case 0: //BOAT EVENT
                if (checkEvent(i))
                {

                    cursor.transform.position = player.transform.position;

                    // Event 0 plays three lines of dialogue through Parler; StartCoroutine returns
                    // at the coroutine's first wait, so the clean boat sprite and the next trigger
                    // are switched on right after the first sound starts, not after the dialogue.
                    GameObject trig = GameObject.Find("trigEvent" + i);
                    GameObject s1 = GameObject.Find("sonEvent0-0");
                    GameObject s2 = GameObject.Find("sonEvent0-1");
                    GameObject s3 = GameObject.Find("sonEvent0-2");

                    GameObject[] sounds = { s1, s2, s3 };

                    // The TriggerEvent on the trigger object supplies both portrait sprites; the
                    // last argument gives 3 seconds per line.
                    StartCoroutine(Parler(0, trig.GetComponent<TriggerEvent>().playerHd, trig.GetComponent<TriggerEvent>().pnjHd, sounds, 3));

                    GameObject.Find("cleanboat").GetComponent<SpriteRenderer>().enabled = true;

                    // Here nextTrig is 1, so the Interactif on trigEvent1 is enabled and event 1
                    // becomes reachable.
                    int nextTrig = i + 1;

                    GameObject.Find("trigEvent" + nextTrig).GetComponent<Interactif>().enabled = true;

                }

                break;
            case 1:
                if (checkEvent(i))
                {
                    // playPos is the teleport target and curPos the cursor target, each passed as
                    // an x, y pair: index 0 is x and index 1 is y.
                    float[] playPos = { 12.6f, -11.6f };
                    float[] curPos = { 15f, -11.8f };

                    StartCoroutine( BateauIn(playPos, curPos, "Anim_Player_sautInBoat", "cleanboat", "sonEvent1-0"));
                }
                    break;
            case 2:
                if (checkEvent(i))
                {
                    float[] playPos = { 167.9f, -8.5f };

                    StartCoroutine(BateauOut(playPos, "Anim_Player_sautOutBoat", "cleanboat_level2", "sonEvent2-0"));
                }
                break;
            case 3://PLANTES APPARAISSENT
                if (checkEvent(i))
                {
                    // Plantes is called directly, not through StartCoroutine; its body has no
                    // yield, so it runs to completion at once and its null result is discarded.
                    // Event 6 uses series 2 the same way.
                    Plantes(1);
                }
                break;
            case 4://LEVIER + PONT
                if (checkEvent(i))
                {
                    // Passing false leaves the wall's collider and sprite disabled when Levier
                    // ends.
                    StartCoroutine(Levier(false));
                }
                break;
            case 5://Plus d innocents a jeter des pierres
                if (checkEvent(i))
                {
                    cursor.transform.position = player.transform.position;

                    // Events 5 and 14 use two sounds with time 5, so the dialogue lasts 2 x 5
                    // seconds of speech plus a 5 second fade, 15 seconds in all.
                    GameObject trig = GameObject.Find("trigEvent" + i);
                    GameObject s1 = GameObject.Find("sonEvent5-0");
                    GameObject s2 = GameObject.Find("sonEvent5-1");

                    GameObject[] sounds = { s1, s2 };

                    StartCoroutine(Parler(5, trig.GetComponent<TriggerEvent>().playerHd, trig.GetComponent<TriggerEvent>().pnjHd, sounds, 5));
                }
                break;
            case 6://PLANTES RESET
                if (checkEvent(i))
                {
                    Plantes(2);
                }
                break;
            case 7:
                if (checkEvent(i))
                {
                    float[] playPos = { 271.8f, -4.2f};
                    float[] curPos = { 271.8f, -4.2f};
                    
                    // Both positions are equal, so the cursor ends on the spot the player is
                    // teleported to.
                    StartCoroutine(EmeuIn(playPos, curPos));
                }
                break;
            case 8:
                if(checkEvent(i))
                {
                    float[] playPos = { 382.7f, -3.1f };

                    StartCoroutine(EmeuOut(playPos));
                }
                break;
            case 9:
                if (checkEvent(i))
                {
                    print("geant");

                    StartCoroutine(GeantAnim());
                }
                break;
            case 10:
                if(checkEvent(i))
                {
                    float[] playPos = { 392.2f, 24.9f};

                    StartCoroutine(passeRocher(playPos));
                }
                break;
            case 11:
                if(checkEvent(i))
                {
                    // Number of seconds ogreCouleurs holds the camera on the event target before
                    // returning it to the player.
                    float ogreTimer = 10;

                    StartCoroutine(ogreCouleurs(ogreTimer));

                    GameObject t = GameObject.Find("trigEvent11");
                    // The AudioSource added here is fetched again by event 12 to stop it, so event
                    // 12 expects event 11 to have run first; otherwise GetComponent returns null
                    // and Stop throws.
                    t.AddComponent<AudioSource>();

                    AudioSource src = t.GetComponent<AudioSource>();
                    src.Play();
                }
                break;
            case 12:
                if(checkEvent(i))
                {
                    float[] playPos = { 524.8f, 4.8f};
                    float[] curPos = { 526.0f, 5.4f};

                    StartCoroutine( BateauIn(playPos, curPos, "Anim_Player_sautInBoat2", "cleanboat_level3", "sonEvent12-0"));

                    GameObject t = GameObject.Find("trigEvent11");
                    AudioSource src = t.GetComponent<AudioSource>();
                    src.Stop();
                }
                break;
            case 13:
                if(checkEvent(i))
                {
                    float[] playPos = { -20.7f, -10.8f};

                    StartCoroutine(BateauOut(playPos, "Anim_Player_sautOutBoat_2", "cleanboat_2", "sonEvent13-0"));
                }
                break;
            case 14:
                if (checkEvent(i))
                {
                    cursor.transform.position = player.transform.position;

                    GameObject trig = GameObject.Find("trigEvent" + i);
                    GameObject s1 = GameObject.Find("sonEvent14-0");
                    GameObject s2 = GameObject.Find("sonEvent14-1");

                    GameObject[] sounds = { s1, s2 };

                    StartCoroutine(Parler(14, trig.GetComponent<TriggerEvent>().playerHd, trig.GetComponent<TriggerEvent>().pnjHd, sounds, 5));
                }
                break;
            case 15:
                if(checkEvent(i))
                {
                    GameObject cameraParallax = GameObject.Find("CameraParallax");

                    // Random.Range with int arguments excludes the upper bound, so the hue is from
                    // 0 to 359.
                    int r = Random.Range(0, 360);

                    cameraParallax.GetComponent<NextHueFX> ().nexthue = r;
                }
                break;

            default:
                // An unknown number only prints a message; nothing else changes apart from the
                // Interact call above.
                print("EVENT INTROUVABLE");
                break;
        }

    }

    /// <summary>
    /// Shows the player portrait, the other character's animated portrait and both bubble images,
    /// selecting their animations with the event number, then plays each sound and waits time
    /// seconds after each. Example: three sounds and time 3 give 9 seconds of speech, then a 3
    /// second wait while the portraits fade, 12 seconds total. At the end it sets done, restores
    /// controls and deactivates trigEvent{i} unless repeatable.
    /// </summary>
    IEnumerator Parler(int i, Sprite playerHd, Sprite pnjHd, GameObject[] sound, int time)
    {
        
        Config.controls = -1;

        GameObject p1 = GameObject.Find("PersoParle");
        GameObject p2 = GameObject.Find("PnjParle");
        GameObject b = GameObject.Find("BulleParle");
        GameObject b1 = GameObject.Find("BulleParle_bg");
        GameObject soundManager = GameObject.Find("SoundManager");

        pScript.ForceStop();

        p1.GetComponent<Image>().enabled = true;
        p1.GetComponent<Image>().sprite = playerHd;

        p2.GetComponent<Image>().enabled = true;
        p2.GetComponent<Animator>().SetInteger("EventN", i);

        b.GetComponent<Image>().enabled = true;
        b.GetComponent<Animator>().SetInteger("eventN", i);

        b1.GetComponent<Image>().enabled = true;
        b1.GetComponent<Animator>().SetInteger("eventN", i);

        // Paused and Unpaused on the SnapshotSwitcher of SoundManager bracket the whole dialogue,
        // fade included.
        soundManager.GetComponent<SnapshotSwitcher>().Paused();

        for (int c = 0; c < sound.Length; c++)
        {
            // Every entry in sound must have an AudioSource; a null from Find for any missing
            // sonEvent name throws here and the sequence stops with controls still at -1.
            sound[c].GetComponent<AudioSource>().Play();
            yield return new WaitForSeconds(time);
        }

        p1.GetComponent<Image>().CrossFadeAlpha(0, time, false);
        p2.GetComponent<Image>().CrossFadeAlpha(0, time, false);
        // time / time is integer division, so the bubble fades over 1 second while the portraits
        // take time seconds; time must not be 0 or this line throws.
        b.GetComponent<Image>().CrossFadeAlpha(0, time / time, false);

        // No event uses -1, so this takes the bubble animators out of every event's animation
        // before the images are hidden.
        b.GetComponent<Animator>().SetInteger("eventN", -1);
        b1.GetComponent<Animator>().SetInteger("eventN", -1);

        yield return new WaitForSeconds(time);

        soundManager.GetComponent<SnapshotSwitcher>().Unpaused();

        p1.GetComponent<Image>().enabled = false;
        p2.GetComponent<Image>().enabled = false;
        b.GetComponent<Image>().enabled = false;
        b1.GetComponent<Image>().enabled = false;

        Config.controls = 0;

        done = true;
        // The trigger is found by the event number passed in, which must match the trigger's name;
        // it must still be active for Find to return it.
        GameObject trig = GameObject.Find("trigEvent" + i);
        p2.GetComponent<Animator>().SetInteger("EventN", -1);

        if (!repeatable)
        {
            // Once inactive, the trigger can no longer be found by GameObject.Find.
            trig.SetActive(false);
        }
    }


    /// <summary>
    /// Hides the empty boat and the player, plays the jump animation for 1 second, then teleports
    /// the player to playPos, sets state, default_state and the Animator's state to 3, sets speed 1
    /// and moves the cursor to cursPos. Used by events 1 and 12 with different animation, boat and
    /// sound names.
    /// </summary>
    IEnumerator BateauIn(float[] playPos, float[] cursPos, string nomAnim, string nomBateauVide, string nomSonBoat)
    {
        Config.controls = -1;

        GameObject.Find("halo-player-interact").GetComponent<SpriteRenderer>().enabled = false;
        GameObject p = GameObject.Find("Player");
        GameObject boat = GameObject.Find(nomBateauVide);
        GameObject curseur = GameObject.Find("MouseCursor");
        GameObject sonBoat = GameObject.Find(nomSonBoat);
        GameObject animSautBoat = GameObject.Find(nomAnim);

        p.GetComponent<Player>().sonMarche = null;

        boat.GetComponent<SpriteRenderer>().enabled = false;
        p.GetComponent<SpriteRenderer>().enabled = false;


        if(!sonEnd)
        {
            sonBoat.GetComponent<AudioSource>().Play();
            sonEnd = true;
        }


        animSautBoat.GetComponent<SpriteRenderer>().enabled = true;
        animSautBoat.GetComponent<Animator>().SetBool("go", true);

        // The jump animation gets 1 second before the player sprite is shown again at the new
        // position.
        yield return new WaitForSeconds(1);


        // The Player fields and the Animator's state parameter receive the same number so the
        // sprite's animation matches the player's state.
        p.GetComponent<Player>().Teleport(playPos);
        p.GetComponent<Player>().default_state = 3;
        p.GetComponent<Player>().state = 3;
        p.GetComponent<Animator>().SetInteger("state", 3);

        p.GetComponent<SpriteRenderer>().enabled = true;

        animSautBoat.GetComponent<Animator>().SetBool("go", false);
        animSautBoat.GetComponent<SpriteRenderer>().enabled = false;

        p.GetComponent<Player>().setSpeed(1);

        curseur.transform.position = new Vector2(cursPos[0], cursPos[1]);

        sonEnd = false;
        Config.controls = 0;
    }



    /// <summary>
    /// Reverse of BateauIn: hides the player, plays the jump-out animation for 1 second, then shows
    /// the boat named nomBateauVide, teleports the player, sets state, default_state and the
    /// Animator's state to 0 and speed to 0. The cursor is not moved.
    /// </summary>
    IEnumerator BateauOut(float[] playPos,string bateauAnim, string nomBateauVide, string nomSonBateau)
    {
        Config.controls = -1;

        GameObject p = GameObject.Find("Player");
        GameObject boat2 = GameObject.Find(nomBateauVide);
        GameObject curseur = GameObject.Find("MouseCursor");
        GameObject sonBoat = GameObject.Find(nomSonBateau);
        GameObject animSautBoat = GameObject.Find(bateauAnim);

        p.GetComponent<SpriteRenderer>().enabled = false;


        animSautBoat.GetComponent<SpriteRenderer>().enabled = true;
        animSautBoat.GetComponent<Animator>().SetBool("go", true);

        yield return new WaitForSeconds(1);


        animSautBoat.GetComponent<SpriteRenderer>().enabled = false;
        boat2.GetComponent<SpriteRenderer>().enabled = true;
        p.GetComponent<SpriteRenderer>().enabled = true;

        // Unlike BateauIn, the sound starts after the jump animation, not before it.
        if (!sonEnd)
        {
            sonBoat.GetComponent<AudioSource>().Play();
            sonEnd = true;
        }

        p.GetComponent<Player>().Teleport(playPos);
        p.GetComponent<Player>().default_state = 0;
        p.GetComponent<Player>().state = 0;
        p.GetComponent<Animator>().SetInteger("state", 0);

        animSautBoat.GetComponent<Animator>().SetBool("go", false);

        p.GetComponent<Player>().setSpeed(0);

        sonEnd = false;
        Config.controls = 0;
    }






    /// <summary>
    /// Starts the go animation on a fixed list of named plants: series 1 for event 3, series 2 for
    /// event 6; any other value only plays the growth sound. Every listed name must be found, since
    /// a null entry throws at GetComponent and stops the loop.
    /// </summary>
    IEnumerator Plantes(int serie)
    {
        GameObject sonPousse = GameObject.Find("sonEvent3-0");

        if (!sonEnd)
        {
            sonPousse.GetComponent<AudioSource>().Play();
            sonEnd = true;
        }

        if (serie == 1)
        {
            GameObject[] pousses = { GameObject.Find("fleur0"), GameObject.Find("fleur1"), GameObject.Find("fleur2"), GameObject.Find("fleur3"),
                                                    GameObject.Find("fleur4"), GameObject.Find("herbe1_1"), GameObject.Find("herbe1_2"), GameObject.Find("herbe1_3"), GameObject.Find("herbe1_4"),
                                                    GameObject.Find("herbe2_1"), GameObject.Find("herbe2_2"), GameObject.Find("herbe2_3"), GameObject.Find("herbe2_4"),
                                                     GameObject.Find("herbe2_5"), GameObject.Find("herbe2_6"), GameObject.Find("herbe2_7"), GameObject.Find("herbe2_8"),
                                                      GameObject.Find("herbe2_9"), GameObject.Find("herbe2_10")};
            for (int i = 0; i < pousses.Length; i++)
            {
                pousses[i].GetComponent<Animator>().SetBool("go", true);
            }
        }
        if (serie == 2)
        {
            GameObject[] pousses = { GameObject.Find("fleur5"), GameObject.Find("fleur6"), GameObject.Find("fleur7"), GameObject.Find("fleur8"),
                                                    GameObject.Find("fleur9"), GameObject.Find("fleur10"), GameObject.Find("blé1"), GameObject.Find("blé2"), GameObject.Find("blé3"),
                                                    GameObject.Find("blé4"), GameObject.Find("blé5"), GameObject.Find("blé6"), GameObject.Find("blé7"), GameObject.Find("blé8"), GameObject.Find("blé9"), GameObject.Find("blé10"),
                                                    GameObject.Find("blé11"), GameObject.Find("blé12"), GameObject.Find("blé13"), GameObject.Find("blé14"), GameObject.Find("blé15"), GameObject.Find("blé16"),
                                                    GameObject.Find("blé17"), GameObject.Find("blé18"), GameObject.Find("blé19"), GameObject.Find("blé20"), GameObject.Find("blé21"), GameObject.Find("blé22"),
                                                    GameObject.Find("blé23"), GameObject.Find("blé24"), GameObject.Find("blé26"), GameObject.Find("blé28"),

                                                    GameObject.Find("bambou1"), GameObject.Find("bambou2"), GameObject.Find("bambou3"), GameObject.Find("bambou4"), GameObject.Find("bambou5"),
                                                    GameObject.Find("bambou6"), GameObject.Find("bambou7"), GameObject.Find("bambou8"), GameObject.Find("bambou9"), GameObject.Find("bambou10"),
                                                    GameObject.Find("bambou11"), GameObject.Find("bambou12"), GameObject.Find("bambou13"), GameObject.Find("bambou14"), GameObject.Find("bambou15"),
                                                    GameObject.Find("bambou16"), GameObject.Find("bambou17"), GameObject.Find("bambou18"),

                                                    GameObject.Find("herbe3_1"), GameObject.Find("herbe3_2"), GameObject.Find("herbe3_3"), GameObject.Find("herbe3_4"), GameObject.Find("herbe3_5"),
                                                    GameObject.Find("herbe3_6"), GameObject.Find("herbe3_7"), GameObject.Find("herbe3_8"), GameObject.Find("herbe3_9"), GameObject.Find("herbe3_10"),
                                                    GameObject.Find("herbe3_11"), GameObject.Find("herbe3_12"), GameObject.Find("herbe3_13"), GameObject.Find("herbe3_14"), GameObject.Find("herbe3_15"),
                                                    GameObject.Find("herbe3_16"), GameObject.Find("herbe3_17"),

                                                    GameObject.Find("herbe4_1"), GameObject.Find("herbe4_2"), GameObject.Find("herbe4_3"), GameObject.Find("herbe4_4"), GameObject.Find("herbe4_5"),
                                                    GameObject.Find("herbe4_6"), GameObject.Find("herbe4_7"), GameObject.Find("herbe4_8"), GameObject.Find("herbe4_9"), GameObject.Find("herbe4_10"),
                                                    GameObject.Find("herbe4_11"), GameObject.Find("herbe4_12"), GameObject.Find("herbe4_13"), GameObject.Find("herbe4_14"), GameObject.Find("herbe4_15")};
            for (int i = 0; i < pousses.Length; i++)
            {
                pousses[i].GetComponent<Animator>().SetBool("go", true);
            }
        }
        sonEnd = true;
        return null;
    }

    /// <summary>
    /// Plays the lever animation and sound for 3 seconds with the player hidden, then starts the
    /// bridge animation and sound, and after 2 more seconds shows the player again and sets the
    /// wall named 2 mur - pont levis to etat. Controls stay at -1 for the full 5 seconds.
    /// </summary>
    IEnumerator Levier(bool etat)
    {
        Config.controls = -1;
        GameObject pont = GameObject.Find("pont");
        GameObject levierAnim = GameObject.Find("levieranim");
        GameObject mur = GameObject.Find("2 mur - pont levis");
        GameObject p = GameObject.Find("Player");
        GameObject curseur = GameObject.Find("MouseCursor");
        GameObject sonlevier = GameObject.Find("sonEvent4-0");
        GameObject sonpont = GameObject.Find("sonEvent4-1");

        curseur.transform.position = p.transform.position;

        levierAnim.GetComponent<SpriteRenderer>().enabled = true;
        levierAnim.GetComponent<Animator>().SetBool("go", true);

        sonlevier.GetComponent<AudioSource>().Play();

        p.GetComponent<SpriteRenderer>().enabled = false;

        yield return new WaitForSeconds(3);

        pont.GetComponent<Animator>().SetBool("go", true);

        levierAnim.GetComponent<Animator>().SetBool("go", false);
       
        sonpont.GetComponent<AudioSource>().Play();

        yield return new WaitForSeconds(2);
        p.GetComponent<SpriteRenderer>().enabled = true;

        levierAnim.GetComponent<SpriteRenderer>().enabled = false;

        // With etat false, the BoxCollider2D is off as well as the sprite, so the wall no longer
        // blocks the player.
        mur.GetComponent<BoxCollider2D>().enabled = etat;
        mur.GetComponent<SpriteRenderer>().enabled = etat;

        Config.controls = 0;

    }





    /// <summary>
    /// Same steps as BateauIn with the autruche sprite and fixed animation and sound names, but it
    /// sets state 6 and speed 2.
    /// </summary>
    IEnumerator EmeuIn(float[] playPos, float[] cursPos)
    {
        Config.controls = -1;

        GameObject.Find("halo-player-interact").GetComponent<SpriteRenderer>().enabled = false;
        GameObject p = GameObject.Find("Player");
        GameObject emeu = GameObject.Find("autruche");
        GameObject curseur = GameObject.Find("MouseCursor");
        GameObject sonEmeu = GameObject.Find("sonEvent7-0");
        GameObject animSautEmeu = GameObject.Find("Anim_Player_sautInEmeu");

        p.GetComponent<Player>().sonMarche = null;

        emeu.GetComponent<SpriteRenderer>().enabled = false;
        p.GetComponent<SpriteRenderer>().enabled = false;


        if(!sonEnd)
        {
            sonEmeu.GetComponent<AudioSource>().Play();
            sonEnd = true;
        }


        animSautEmeu.GetComponent<SpriteRenderer>().enabled = true;
        animSautEmeu.GetComponent<Animator>().SetBool("go", true);

        yield return new WaitForSeconds(1);


        p.GetComponent<Player>().Teleport(playPos);
        p.GetComponent<Player>().default_state = 6;
        p.GetComponent<Player>().state = 6;
        p.GetComponent<Animator>().SetInteger("state", 6);

        p.GetComponent<SpriteRenderer>().enabled = true;

        animSautEmeu.GetComponent<Animator>().SetBool("go", false);

        animSautEmeu.GetComponent<SpriteRenderer>().enabled = false;

        p.GetComponent<Player>().setSpeed(2);

        curseur.transform.position = new Vector2(cursPos[0], cursPos[1]);

        sonEnd = false;
        Config.controls = 0;
    }



    /// <summary>
    /// Reverse of EmeuIn: after the 1 second jump-out animation it shows autruche2, returns the
    /// player to state 0 and speed 0, and teleports last. It reuses event 7's sound and starts it
    /// before the wait, not after.
    /// </summary>
    IEnumerator EmeuOut(float[] playPos)
    {
        Config.controls = -1;

        GameObject p = GameObject.Find("Player");
        GameObject emeu2 = GameObject.Find("autruche2");
        GameObject curseur = GameObject.Find("MouseCursor");
        GameObject sonEmeu = GameObject.Find("sonEvent7-0");
        GameObject animSautEmeu = GameObject.Find("Anim_Player_sautOutEmeu");

        p.GetComponent<SpriteRenderer>().enabled = false;


        animSautEmeu.GetComponent<SpriteRenderer>().enabled = true;
        animSautEmeu.GetComponent<Animator>().SetBool("go", true);

        if(!sonEnd)
        {
            sonEmeu.GetComponent<AudioSource>().Play();
            sonEnd = true;
        }

        yield return new WaitForSeconds(1);


        animSautEmeu.GetComponent<SpriteRenderer>().enabled = false;
        emeu2.GetComponent<SpriteRenderer>().enabled = true;


        p.GetComponent<Player>().default_state = 0;
        p.GetComponent<Player>().state = 0;
        p.GetComponent<Animator>().SetInteger("state", 0);

        p.GetComponent<Player>().setSpeed(0);

        p.GetComponent<Player>().Teleport(playPos);
        p.GetComponent<SpriteRenderer>().enabled = true;

        sonEnd = false;
        Config.controls = 0;
    }




    /// <summary>
    /// Only sets the giant's go flag; nothing follows the one second wait.
    /// </summary>
    IEnumerator GeantAnim()
    {
        GameObject g = GameObject.Find("geant");

        g.GetComponent<Animator>().SetBool("go", true);

        yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// Plays the rock-passing animation for 1 second with the player hidden, then teleports and
    /// sets state and the Animator's state to 0; default_state keeps its previous value.
    /// </summary>
    IEnumerator passeRocher(float[] playPos)
    {
        Config.controls = -1;

        GameObject p = GameObject.Find("Player");
        GameObject curseur = GameObject.Find("MouseCursor");
        GameObject anim = GameObject.Find("anim_passe_rocher_UP");
        
        p.GetComponent<SpriteRenderer>().enabled = false;

        anim.GetComponent<SpriteRenderer>().enabled = true;
        anim.GetComponent<Animator>().SetBool("go", true);

        yield return new WaitForSeconds(1);

        anim.GetComponent<Animator>().SetBool("go", false);
        anim.GetComponent<SpriteRenderer>().enabled = false;

        p.GetComponent<SpriteRenderer>().enabled = true;

        p.GetComponent<Player>().Teleport(playPos);

        p.GetComponent<Player>().state = 0;
        p.GetComponent<Animator>().SetInteger("state", 0);

        Config.controls = 0;
    }

    /// <summary>
    /// Points the camera at targetCamEvent11 and starts the color effect on six ogres plus the eye
    /// and mist animators, holds for timer seconds, then gives the camera back to the player and
    /// restores controls. The trigger's TriggerEvent stays marked done until ogre1 is destroyed,
    /// when done goes back to false.
    /// </summary>
    IEnumerator ogreCouleurs(float timer)
    {
        Config.controls = -1;
        GameObject trig = GameObject.Find("trigEvent11");
        GameObject p = GameObject.Find("Player");
        GameObject curseur = GameObject.Find("MouseCursor");
        GameObject maincam = GameObject.Find("Main Camera");
        GameObject c = GameObject.Find("CameraParallax");
        GameObject target = GameObject.Find("targetCamEvent11");

        //Les ogres
        GameObject o1 = GameObject.Find("ogre1");
        GameObject o2 = GameObject.Find("ogre2");
        GameObject o3 = GameObject.Find("ogre3");
        GameObject o4 = GameObject.Find("ogre4");
        GameObject o5 = GameObject.Find("ogre5");
        GameObject o6 = GameObject.Find("ogre6");

        //Les yeux
        GameObject e1 = GameObject.Find("eye1");
        GameObject e2 = GameObject.Find("eye2");
        GameObject e3 = GameObject.Find("eye3");
        GameObject e4 = GameObject.Find("eye4");
        GameObject e5 = GameObject.Find("eye5");
        GameObject e6 = GameObject.Find("eye6");

        //Les brume
        GameObject b1 = GameObject.Find("brume1");
        GameObject b2 = GameObject.Find("brume2");
        GameObject b3 = GameObject.Find("brume3");
        GameObject b4 = GameObject.Find("brume4");

        curseur.transform.position = p.transform.position;

        // The CameraParallax Animator's event parameter stays at 11 for the whole hold and is set
        // to -1 afterwards.
        c.GetComponent<Animator>().SetInteger("event", 11);

        maincam.GetComponent<CameraFollow>().target = target;

        

        o1.GetComponent<changeColorFX>().go = true;
        o2.GetComponent<changeColorFX>().go = true;
        o3.GetComponent<changeColorFX>().go = true;
        o4.GetComponent<changeColorFX>().go = true;
        o5.GetComponent<changeColorFX>().go = true;
        o6.GetComponent<changeColorFX>().go = true;

        e1.GetComponent<Animator>().SetBool("go", true);
        e2.GetComponent<Animator>().SetBool("go", true);
        e3.GetComponent<Animator>().SetBool("go", true);
        e4.GetComponent<Animator>().SetBool("go", true);
        e5.GetComponent<Animator>().SetBool("go", true);
        e6.GetComponent<Animator>().SetBool("go", true);

        b1.GetComponent<Animator>().SetBool("go", true);
        b2.GetComponent<Animator>().SetBool("go", true);
        b3.GetComponent<Animator>().SetBool("go", true);
        b4.GetComponent<Animator>().SetBool("go", true);

        yield return new WaitForSeconds(timer);

        c.GetComponent<Animator>().SetInteger("event", -1);

        maincam.GetComponent<CameraFollow>().target = p;

        trig.GetComponent<TriggerEvent>().done = true;

        Config.controls = 0;

        // A destroyed Unity object compares equal to null, so WaitUntil checks each frame and
        // resumes only once ogre1 has been destroyed.
        yield return new WaitUntil(()=> o1 == null);

        trig.GetComponent<TriggerEvent>().done = false;
    }


    IEnumerator Attente() {

        yield return new WaitForSeconds(2);
    }

    /// <summary>
    /// Example: id 3, repeatable false and done true give "Event 3 : rep = False &amp; done =
    /// True".
    /// </summary>
    public string ToString()
    {
        return "Event " + id + " : rep = " + repeatable + " & done = " + done;
    }
}
