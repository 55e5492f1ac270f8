/*
 * Runs a 2D player character: each frame Update reads the horizontal axis and jump keys, sets
 * hSpeed and vSpeed, applies the rule picked by the chapter field, adds gravity while airborne and
 * moves the transform through move. The trigger callbacks share this state: touching Ground ends
 * the airborne state and resets jumpCount, leaving it restarts gravity, and answer or hole
 * colliders load scenes or set dieded. Most chapter rules only set checkClearCondition, which a
 * Portal reads; chapters 5 and 6 load the next level themselves.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChapterMechanics : MonoBehaviour {
	/// <summary>
	/// Only chapter 6 sets this to false; OnApplicationQuit then cancels the quit and records the
	/// attempt in triedExiting.
	/// </summary>
	private bool quitAllowed = true;

	public int chapter;
	private float timer;
	public float vSpeed;
	public float hSpeed;
	public float gravity;
	public bool checkClearCondition;
	public float jumpForce;
	public bool dieded;
	public int player = 1;
	public bool facingRight = true;
	public bool jumping = true;
	/// <summary>
	/// Number of jumps allowed before touching ground again; with 3, a fourth press in the air is
	/// ignored until a Ground trigger resets jumpCount.
	/// </summary>
	public int maxJump = 3;
	public Animator anim;
	public AudioSource myAudio;
	public AudioClip queDeliciadeGameJam;
	public AudioClip sssssssssssssssssssssssshi___pa;
	public AudioClip hup;
	public GameObject portal;
	public int jumpCount;
	public string levelName;
	public Vector3 mySize;
	public GameObject scenario;
	public bool firstRun = true;
	public bool triedExiting;

	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag == "Ground") {
            anim.SetBool("Jump", false);
			jumping = false;
			vSpeed = 0;
			jumpCount = 0;
		}

		if(other.gameObject.tag == "CorrectAnswer")
		{
            Application.LoadLevel("Credits");
        }


        if (other.gameObject.tag == "WrongAnswer")
		{
            Application.LoadLevel("Level-7");
        }


        if (other.gameObject.tag == "Hole")
		{
            dieded= true;
        }

    }

	void OnTriggerExit2D(Collider2D other) {
		if (other.gameObject.tag == "Ground") {
			jumping = true;
            anim.SetBool("Jump", true);
            anim.SetBool("Walk", false);
        }
	}
	// Use this for initialization
	void Start () {
		anim = gameObject.GetComponent<Animator>();
		timer = Time.time;
		jumping = true;
		myAudio = gameObject.GetComponent<AudioSource>();
        
		
	}


	void OnApplicationQuit()
	{
		if(!quitAllowed)
		{
			triedExiting = true;
			Application.CancelQuit();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(Input.GetAxis("Horizontal") != 0 && !jumping)
		{
			anim.SetBool ("Walk", true);
		} else if(Input.GetAxis("Horizontal") == 0 && !jumping)
		{
            anim.SetBool("Walk", false);
            anim.SetBool("Jump", false);
        }

        // Negating localScale.x mirrors the sprite; facingRight makes this happen only when the
        // direction changes, not on every frame.
        if (Input.GetAxis("Horizontal") > 0)
		{
			if(!facingRight)
			{
				transform.localScale = new Vector2(-this.transform.localScale.x, transform.localScale.y);
				facingRight = true;
			}
		} else if(Input.GetAxis("Horizontal") < 0 && facingRight)
		{
			transform.localScale = new Vector2(-this.transform.localScale.x, transform.localScale.y);
			facingRight = false;
		}
        

		if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Keypad0))
		{
			if(jumpCount < maxJump)
			{
				vSpeed = jumpForce ;
				myAudio.clip = hup;
				myAudio.Play ();
                anim.SetBool("Jump", true);
                anim.SetBool("Walk", false);
                
                jumpCount++;
				jumping = true;
			}
		}

		if(Input.GetAxis("Horizontal") > 0)
		{
			hSpeed = 2;
		} else if(Input.GetAxis("Horizontal") < 0)
		{
			hSpeed = -2;
		} else if(Input.GetAxis("Horizontal") == 0)
		{
			hSpeed = 0;
		}

		//HERE LIES THE MECHANICS
		switch (chapter) {
		case 0:
			checkClearCondition = true;
			break;
		case 1:

			if( hSpeed < 0)
			{
				checkClearCondition = true;
			}

			break;

		case 2:

			// Clears after 5 seconds with no horizontal input, since any movement pushes the start
			// time forward; once set, the flag stays true.
			if(Time.time >= this.timer + 5)
			{
				checkClearCondition = true;
			} else if (hSpeed != 0){
				this.timer = Time.time;
			}

			break;

		case 3:

			// Inverts gravity and jump direction once on entering the chapter; each later Space
			// press flips both again, matches the sprite's y scale to the gravity sign and turns
			// the scenario upside down.
			if(firstRun)
			{
				gravity *= -1;
				jumpForce *= -1;
				firstRun = false;
			}

			if(Input.GetKeyDown(KeyCode.Space))
			{
				gravity *= -1;
				jumpForce *= -1;
				hSpeed = 0;
				if(transform.localScale.y < 0 && gravity > 0)
				{
					this.transform.localScale = new Vector3(this.transform.localScale.x, -this.transform.localScale.y, this.transform.localScale.z);
				} else if(transform.localScale.y > 0 && gravity < 0)
				{
					this.transform.localScale = new Vector3(this.transform.localScale.x, -this.transform.localScale.y, this.transform.localScale.z);
				}
				scenario.transform.Rotate(new Vector3(0, 0, 180));
			}
			checkClearCondition = true;

			break;

		case 4:
			// Runs every frame: hSpeed is set fresh above, so the mirrored input holds, but
			// gravity shrinks by a factor of 0.15 on every frame, while jumpForce changes only
			// once, e.g. 10 becomes -1.
			hSpeed *= -1;
			gravity *= 0.15f;
			if(jumpForce > 0)
			{
				jumpForce *= -0.1f;
			}
			checkClearCondition = true;
			break;
		case 5:
			if(dieded)
			{
				Application.LoadLevel("Level-" + (chapter + 1));
			}
			break;

		case 6:
			quitAllowed = false;
			if(this.triedExiting)
			{
				Application.LoadLevel("Level-" + (chapter + 1));
			}
			break;

        case 7:

            checkClearCondition = true;
            break;


        default:
			break;
		}

		//Gravity
		if(jumping)
		{
			// Example: gravity 10 with a 0.02 s frame lowers vSpeed by 0.2 per frame while
			// airborne.
			vSpeed = vSpeed - gravity * Time.deltaTime;
		} 
		
		// Chapter 5 is excluded because its rule above already turns a death into moving on to the
		// next level.
		if(dieded && chapter != 5)
		{
            anim.SetBool("Dead", true);
            anim.SetBool("Walk", false);
            anim.SetBool("Jump", false);
			hSpeed = 0;
			vSpeed = 0;
			levelName = "Level-" + chapter;
			Application.LoadLevel(levelName);
		}
		move (hSpeed * Time.deltaTime, vSpeed * Time.deltaTime);
		anim.SetFloat ("speed",vSpeed);
	}

	public void move(float horizontalSpeed, float verticalSpeed) {
		transform.position = new Vector3 (horizontalSpeed + transform.position.x, verticalSpeed + transform.position.y, 0);
	}

	IEnumerator timer2(float time) {
   		yield return new WaitForSeconds(time);
	}

}
