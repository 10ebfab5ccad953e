/*
 * Trigger zone for the object tagged Player. With a launcher assigned, entering shows it and marks
 * the player as able to interact, and leaving hides it and clears that mark. Without a launcher,
 * entering asks the player to send its pending action at once.
 */
using UnityEngine;

public class Interactif : MonoBehaviour {

    GameObject main;
    GameObject player;
    GameObject haloPlayer;
    GameObject bulle;
    GameObject imgBulle;
    public GameObject launcher;
    public float posBulleX;
    public float posBulleY;
    public Sprite spriteBulle;

    // Use this for initialization
    void Start () {
        main = GameObject.Find("Main");
        player = GameObject.Find("Player");
        haloPlayer = GameObject.Find("halo-player-interact");
    }


    void OnTriggerEnter2D(Collider2D hit)
    {
        // Checking enabled matters because Unity still delivers trigger messages to a disabled
        // component.
        if ( enabled && hit.gameObject.tag == "Player" )
        {
            if (launcher != null)
            {
                launcher.SetActive(true);
                hit.GetComponent<Player>().Interact(true);
            }
            else
            {
                // This path uses the Player found by name in Start, not the collider that entered.
                player.GetComponent<Player>().sendAction();
            }
        }
    }

    void OnTriggerExit2D(Collider2D hit)
    {
        if (enabled && hit.gameObject.tag == "Player")
        {
            if (launcher != null)
            {
                launcher.SetActive(false);
                hit.GetComponent<Player>().Interact(false);
            }
            // The interaction halo is hidden on every exit, even when no launcher was shown.
            haloPlayer.GetComponent<SpriteRenderer>().enabled = false;
        }
    }

    public void afficherBulle() {
    }

    public void cacherBulle() {
    }
}
