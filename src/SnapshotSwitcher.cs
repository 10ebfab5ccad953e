using UnityEngine;
 //You Need to import this namespace for using AudioMixerSnapshots
using UnityEngine.Audio; 
 
/// <summary>
/// Toggles between paused and unpaused mixer snapshots, moving the music and sound snapshots
/// together so they always land in the same state.
/// </summary>
public class SnapshotSwitcher : MonoBehaviour
{
    // These variables hold the snapshots with the music and the sound paused or playing
    public AudioMixerSnapshot musicUnpaused;
    public AudioMixerSnapshot soundUnpaused;
    public AudioMixerSnapshot musicPaused;
    public AudioMixerSnapshot soundPaused;
    [SerializeField]
    private float snapshotSwitchTime = 2f;// This variable variable holds the amount of time the snapshot will take to transition after it has been activated
 //Start is called on the first frame
    
    public void Start()
    {
        // We start by transitioning into the paused snapshots
        musicPaused.TransitionTo(.1f);
        soundPaused.TransitionTo(.1f);
    }
 
//This function switches us into the paused snapshots
    public void Paused()
    {
        musicPaused.TransitionTo(snapshotSwitchTime);
        soundPaused.TransitionTo(snapshotSwitchTime);
    }
 //This function switches us into the snapshots with music and sound playing
    public void Unpaused()
    {
        musicUnpaused.TransitionTo(snapshotSwitchTime);
        soundUnpaused.TransitionTo(snapshotSwitchTime);
    }
}
