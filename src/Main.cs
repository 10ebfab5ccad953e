/*
 * Game controller. Awake keeps a window of three level prefabs loaded around the current one,
 * creates one Event object per scene trigger, and builds nine SunState children from three colour
 * tables. Update hides the start canvas once gameState is 1 and keeps the active sun state in step
 * with iSun.
 */
using UnityEngine;
using System.Collections.Generic;

public class Main : MonoBehaviour {

	/// <summary>
	/// When false, setLevelNum returns at once, so no level prefab is ever loaded or destroyed.
	/// </summary>
	public bool doInstance = true;


//  LES ETATS DU JEU
	public int gameState;
    public GameObject canvasStart;
    public GameObject canvasPersos;

//  LES NIVEAUX
    public int lvlId;
    /// <summary>
    /// Level ids meant to be loaded: previous, current, next.
    /// </summary>
    int[] lvlActifs;
	List<string> lvlPrefabs;

//  LES EVENTS
    public static int iEvent;
    List<Event> listEvent;
    List<GameObject> listTrigEvent;

//  DIVERS
    public List<SunState> listSun;
	
	SunState sunActif;
	int iSun;
	float[][] rgb1;
	float[][] rgb2;
	float[][] rgb3;

//  METHODES

    void Awake()
    {
		// Resources paths in play order; an index into this list is the level id used in the
		// InstLevel_ object names.
		lvlPrefabs = new List<string>();
		lvlPrefabs.Add("Prefabs/Level1");
		lvlPrefabs.Add("Prefabs/Level1.5");
		lvlPrefabs.Add("Prefabs/Level2");
		lvlPrefabs.Add("Prefabs/Level2.5");
		lvlPrefabs.Add("Prefabs/Level3");
		lvlPrefabs.Add("Prefabs/Level3.5");

        // lvlId starts at -1 so the setLevelNum(0) call below is not skipped as unchanged; with
        // lvlActifs at 0,1,2, an InstLevel_2 already in the scene would be destroyed by that call.
        lvlId = -1;
        lvlActifs = new int[3] { 0, 1, 2 };
		setLevelNum (0);

        canvasPersos.SetActive(true);
        canvasStart.SetActive(true);
        gameState = 0;

        Config.controls = -1; //Kills control du joueur. Le laisse controler le curseur le temps que le tuto lance

//      INITIALISATION TABLEAU LISTS
        listEvent = new List<Event>();
        listTrigEvent = new List<GameObject>();

//      INSTANTIATE DES EVENTS
        createEvent(0, true);
        createEvent(1, true);
        createEvent(2, true);
        createEvent(3, true);
        createEvent(4, true);
        createEvent(5, true);
        createEvent(6, true);
        createEvent(7, true);
        createEvent(8, true);
		createEvent (9, true);
		createEvent (10, true);
		createEvent (11, true);
		createEvent (12, true);
		createEvent (13, true);
		createEvent (14, true);
		createEvent (15, true);

        iEvent = 0;
		iSun = 0;

		// RET RGB GA GB BA     Y  S
		rgb1 = new float[9][] {new float[3]{  0f,  0f,  0f},new float[3]{246f,195f, 86f},new float[3]{255f,185f,125f},new float[3]{255f,200f,150f},new float[3]{255f,255f,192f},new float[3]{237f, 99f, 99f},new float[3]{142f, 57f, 57f},new float[3]{142f, 57f, 57f},new float[3]{  0f,  0f,  0f}}; // RED
		rgb2 = new float[9][] {new float[3]{  0f,  0f,  0f},new float[3]{213f, 85f, 28f},new float[3]{213f, 85f, 28f},new float[3]{178f, 84f,184f},new float[3]{150f,230f,140f},new float[3]{180f,255f,240f},new float[3]{213f, 85f, 28f},new float[3]{153f,226f,196f},new float[3]{  0f,  0f,  0f}}; // DAYXDUSK
		rgb3 = new float[9][] {new float[3]{200f,  0f,200f},new float[3]{205f, 20f, 20f},new float[3]{205f,120f,120f},new float[3]{197f,253f,217F},new float[3]{255f,205f, 55F},new float[3]{255f, 50f,  0f},new float[3]{205f, 20f, 85f},new float[3]{227f, 28f,214f},new float[3]{200f,  0f,200f}}; // NIGHT

		// All three tables need the same row count, because each sun state takes the same row
		// index from every table.
		if(rgb1.Length != rgb2.Length || rgb1.Length != rgb3.Length || rgb2.Length != rgb3.Length)
			throw new UnityException("Les tab RGB n'ont pas les memes tailles");

		listSun = new List<SunState> ();
		// States are added to listSun in id order, so listSun[id] is the state with that id and
		// iSun can index it directly.
		createSunState (0, rgb1[0], rgb2[0], rgb3[0], -10f, 0.5f); // NOSUN
		createSunState (1, rgb1[1], rgb2[1], rgb3[1], 5f, 0.7f);
		createSunState (2, rgb1[2], rgb2[2], rgb3[2], 5f, 0.7f);
		createSunState (3, rgb1[3], rgb2[3], rgb3[3], 10f, 0.7f);
		createSunState (4, rgb1[4], rgb2[4], rgb3[4], 12f, 0.7f); // YELLOW
		createSunState (5, rgb1[5], rgb2[5], rgb3[5], 35f, 0.7f); // RED
		createSunState (6, rgb1[6], rgb2[6], rgb3[6], 15f, 0.7f);
		createSunState (7, rgb1[7], rgb2[7], rgb3[7], 15f, 0.7f);
		createSunState (8, rgb1[8], rgb2[8], rgb3[8], 6.5f, 0.7f); // NIGHT

		sunActif = listSun [iSun];
    }

    void Update()
    {
        if (gameState == 1)
        {
            canvasStart.SetActive(false);
        }
        // sunActif is refreshed only here, so getSunState can still return the previous state
        // until Main's next Update after a setISun call.
        sunActif = listSun[iSun];
    }

    public SunState getSunState() {
        return sunActif;
    }

    /// <summary>
    /// An index outside 0–8 makes the next Update throw an out-of-range error.
    /// </summary>
    public void setISun(int a) {
        iSun = a;
    }

	/// <summary>
	/// Needs a scene object named SunStates to parent the new child under.
	/// </summary>
	void createSunState(int id, float[] tab1, float[] tab2, float[] tab3, float y, float s) {
		GameObject childSunState = new GameObject ("sunState"+id);
		SunState compSunState = childSunState.AddComponent<SunState> ();
		compSunState.setSunState (id, tab1, tab2, tab3, y, s);
		childSunState.transform.parent = GameObject.Find ("SunStates").transform;
		listSun.Add (compSunState);
	}

    public void LaunchEvent(int i)
    {
        print("LAUNCH EVENT" + i);
        // i indexes listEvent, which lines up with event ids because Awake creates events 0 to 15
        // in order.
        listEvent[i].Launch(i);
        iEvent = i;
    }

    /// <summary>
    /// Creates a child e&lt;id&gt; under the Evenements object with an Event component, and adds
    /// the matching trigger to listTrigEvent so both lists share indexes.
    /// </summary>
    void createEvent(int id, bool rep){
        string name = "trigEvent" + id;

        if (GameObject.Find(name) != null)
        {
            GameObject trigOriginal = GameObject.Find(name);
            GameObject childEvent = new GameObject("e" + id);
            Event compEvent = childEvent.AddComponent<Event>();
            
            compEvent.setEvent(id, rep);
            childEvent.transform.parent = GameObject.Find("Evenements").transform;

            listEvent.Add(childEvent.GetComponent<Event>());
            listTrigEvent.Add(trigOriginal);
        }
        else
            throw new UnityException("createEvent() : Le trigger correspondant a l'event " + id + " n'a pas été trouvé.");
    }

    public void setGameState(int i)
    {
        // Only 0 and 1 are accepted; any other value throws and leaves gameState unchanged.
        if (i == 0 | i == 1)
            gameState = i;
        else
            throw new UnityException("L'état du jeu ne peut etre que 1 ou 0");
    }


	void instantiateLevel(int id){
		GameObject inst = Instantiate ((GameObject)Resources.Load (lvlPrefabs [id]));
		// The instance is renamed because setLevelNum and destroyLevel find levels only by the
		// exact name InstLevel_<id>.
		inst.transform.name = "InstLevel_" + id;
		inst.transform.parent = GameObject.Find ("ListLevelsActifs").transform;
	}

	void destroyLevel(int id){
		Destroy (GameObject.Find ("InstLevel_" + id));
	}


	/// <summary>
	/// Keeps the previous, current and next levels loaded, wrapping at both ends: with six prefabs,
	/// setLevelNum(5) gives 4, 5, 0 and setLevelNum(0) gives 5, 0, 1.
	/// </summary>
	public void setLevelNum(int i){
		if (doInstance) {

			if (i == lvlId) {
				print ("ID Level Inchange :" + i);
				return;
			}
			// Set Anciens niveaux
			lvlId = i;
			print ("lvlId=" + lvlId);
			int pId = i-1;
			int cId = i;
			int nId = i+1;

			// Boucle Levels
			if (i == lvlPrefabs.Count - 1)
				nId = 0;
			if (i == 0)
				pId = lvlPrefabs.Count - 1;

			// The old window is copied before lvlActifs is replaced, so the levels that leave it
			// can still be found below.
			int[] previousActifs = new int[3] { -1, -1, -1 };

			for (int j = 0; j < lvlActifs.Length; j++) {
				previousActifs[j] = lvlActifs[j];
			}

			lvlActifs = new int[3] { pId, cId, nId };

			// Verification si les levels sont instanciés :
			// Si oui : NONE
			// Sinon : INSTANTIATE
			for (int j = 0; j < lvlActifs.Length; j++) {
				GameObject csearch = GameObject.Find("InstLevel_"+lvlActifs[j]);
				if(csearch == null){
					print("Creation du Level "+lvlActifs[j]);
					instantiateLevel(lvlActifs[j]);
				}
			}

			// Verification si les levels inactifs sont instanciés :
			// Si oui : Verif s'ils sont actifs
			// 			Si oui : NONE
			// 			Sinon : DESTROY
			// Sinon : NONE
			bool b = true;
			int yrep = 0;

			for (int j = 0; j < previousActifs.Length; j++) {
				GameObject csearch = GameObject.Find("InstLevel_"+previousActifs[j]);
				if(csearch != null){
					// Example: going from level 0 to 1, the old window 5,0,1 becomes 0,1,2, so
					// level 2 was instanced above and only level 5 is destroyed here.
					for(;b && yrep < lvlActifs.Length;yrep++){
						if(lvlActifs[yrep] == previousActifs[j]){
							print ("["+j+"] : Level "+lvlActifs[yrep] +" existant ");
							b = false;
						}
					}
					yrep = 0;

					if(b){
						destroyLevel(previousActifs[j]);
						print("Level "+previousActifs[j]+" detruit");
					}else {
						b = true;
					}
				}
			}
		}

	}


}
