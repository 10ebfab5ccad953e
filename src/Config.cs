/*
 * Handles the pause menu, UI sounds, quitting and restarting. Static fields share state across
 * scripts. controls is -1 while input is disabled and 0 while it is enabled. Update opens the
 * pause menu on Escape whenever Main's gameState is not menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class Config : MonoBehaviour {

	public static bool fenetre;
	public static int ScreenW, ScreenH;
	public static int controls;
	public static bool lauch;
	public GameObject menuSt;
	public GameObject menuP;

	public GameObject main;
	public GameObject soundManager;
	GameObject player;

	public AudioSource sonUI;
	public AudioClip sonPopMenu;
	public AudioClip sonClicBtn;
	
	void Awake () {


	}

	//Init
	void Start(){

		fenetre = false;
		controls = -1;
		main = GameObject.Find ("Main");
		soundManager = GameObject.Find ("SoundManager");
		player = GameObject.Find ("Player");

	}

	void Update () {
		if (main.GetComponent<Main> ().gameState != (int) gameState.menu) {

			if (Input.GetKey ("escape")) {

				// Escape is polled while held, but this check keeps the menu from being reopened
				// every frame.
				if(!menuP.activeSelf){
				
					afficherMenuPause ();
				
				} 

			} 

		}

	}

	public void afficherMenuPause()
	{
		//Pause
		player.GetComponent<Player> ().ForceStop ();



		
		menuP.SetActive (true);
		soundManager.GetComponent<SnapshotSwitcher> ().Paused ();

		// The pop sound plays only if controls were enabled. Opening the menu while controls are
		// already disabled stays silent.
		if (controls != -1)
			sonUI.PlayOneShot (sonPopMenu,1);
		controls = -1;

	}
	
	public void cacherMenuPause()
	{
		menuP.SetActive (false);
		controls = 0;
	}
	
	public void ExitGame() {
		Application.Quit ();
	}

	public void ResetGame(){
		// Static fields survive a scene load. Only those that Start assigns, fenetre and controls,
		// are reset.
		SceneManager.LoadScene ("Main");

	}

	public void enableControls(){
		controls = 0;
	}

	public void disableControls(){
		controls = -1;
	}

	public void sonClickUI(){
		sonUI.PlayOneShot (sonClicBtn,1);
	}
}
