/*
 * Level exit that grows into view and counts the players standing in it. When all required players
 * are inside and the entering one has cleared its chapter, it plays a closing clip and targets the
 * next chapter's scene. Update loads "Level-" + nextLevel whenever the audio source stops playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Portal : MonoBehaviour {
	public Animator anim;
	public int playerCount;
	public AudioSource myAudio;
	public AudioClip portal;
	public AudioClip something;
	public int totalPlayers;
	public float scale;
	public Vector3 mySize;
	public int soundCounter;
	public int nextLevel;

	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator>();
		myAudio = gameObject.GetComponent<AudioSource>();
		mySize = this.transform.localScale;
	}

	void OnEnable()
	{
		myAudio.clip = portal;
		myAudio.Play();
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Player")
		{
			playerCount++;
		}

		// Only a player entering reads its ChapterMechanics; other colliders leave the portal as it is.
		if(other.gameObject.tag == "Player" && playerCount == totalPlayers && other.gameObject.GetComponent<ChapterMechanics>().checkClearCondition)
		{
			myAudio.loop = false;
			myAudio.clip = something;
			myAudio.Play();
			nextLevel = other.gameObject.GetComponent<ChapterMechanics>().chapter + 1;
		}

		
	}

	void OnTriggerExit2D(Collider2D other) {
		if(other.gameObject.tag == "Player")
		{
			playerCount--;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Grows by 0.005 per frame until scale passes 1; starting from 0, that takes about 201
		// frames.
		if(scale <= 1)
		{
			scale += 0.005f;
			this.transform.localScale = mySize * scale;
		}

		print(myAudio.isPlaying);
		

		if(!myAudio.isPlaying)
		{
			// nextLevel stays 0 unless a clearing player has set it.
			Application.LoadLevel("Level-" + nextLevel);
		}

	}

	IEnumerator timer(float time) {
   		yield return new WaitForSeconds(time);
	}
}
