using UnityEngine;

/// <summary>
/// Plays endingSong on a loop whenever the source is silent, taking over from any clip that ends.
/// </summary>
public class EndingSongController : MonoBehaviour {
	public AudioClip endingSong;
	public AudioSource myAudio;
	// Use this for initialization
	void Start () {
		myAudio = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
        if (!myAudio.isPlaying)
        {
            myAudio.volume = 1;
            myAudio.clip = endingSong;
            myAudio.Play();
            myAudio.loop = true;
        }
    }
}
