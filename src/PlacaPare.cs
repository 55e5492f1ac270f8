/*
 * Animates a blinking sign by swapping the renderer's sprite on a fixed 32-frame cycle driven by
 * spriteCounter, which Update advances once per frame, so the blink speed follows the frame rate.
 */
using UnityEngine;

public class PlacaPare : MonoBehaviour {
	public int spriteCounter;
	public Sprite openEye;
	public Sprite closedEye;
	public SpriteRenderer spriteController;

	// Use this for initialization
	void Start () {
		// Update uses spriteController without a null check, so the object needs a SpriteRenderer.
		spriteController = gameObject.GetComponent<SpriteRenderer>();    
	}
	
	// Update is called once per frame
	void Update () {
		// Counter 0-3 open, 4-7 closed, 8-11 open, 12-15 closed, 16-31 open: two quick blinks,
		// then a long open stretch. Values outside 0-31 fall to default and leave the sprite
		// unchanged.
		switch (spriteCounter) {
		case 0:
			spriteController.sprite = openEye;
			break;
		case 1:
			spriteController.sprite = openEye;
			break;
		case 2:
			spriteController.sprite = openEye;
			break;
		case 3:
			spriteController.sprite = openEye;
			break;
		case 4:
			spriteController.sprite = closedEye;
			break;
		case 5:
			spriteController.sprite = closedEye;
			break;
		case 6:
			spriteController.sprite = closedEye;
			break;
		case 7:
			spriteController.sprite = closedEye;
			break;
		case 8:
			spriteController.sprite = openEye;
			break;
		case 9:
			spriteController.sprite = openEye;
			break;
		case 10:
			spriteController.sprite = openEye;
			break;
		case 11:
			spriteController.sprite = openEye;
			break;
		case 12:
			spriteController.sprite = closedEye;
			break;
		case 13:
			spriteController.sprite = closedEye;
			break;
		case 14:
			spriteController.sprite = closedEye;
			break;
		case 15:
			spriteController.sprite = closedEye;
			break;
		case 16:
			spriteController.sprite = openEye;
			break;
		case 17:
			spriteController.sprite = openEye;
			break;
		case 18:
			spriteController.sprite = openEye;
			break;
		case 19:
			spriteController.sprite = openEye;
			break;
		case 20:
			spriteController.sprite = openEye;
			break;
		case 21:
			spriteController.sprite = openEye;
			break;
		case 22:
			spriteController.sprite = openEye;
			break;
		case 23:
			spriteController.sprite = openEye;
			break;
		case 24:
			spriteController.sprite = openEye;
			break;
		case 25:
			spriteController.sprite = openEye;
			break;
		case 26:
			spriteController.sprite = openEye;
			break;
		case 27:
			spriteController.sprite = openEye;
			break;
		case 28:
			spriteController.sprite = openEye;
			break;
		case 29:
			spriteController.sprite = openEye;
			break;
		case 30:
			spriteController.sprite = openEye;
			break;
		case 31:
			spriteController.sprite = openEye;
			break;

		default:
			break;
		}
		// Wraps from 31 back to 0; a value set above 31 resets on the next frame, while a negative
		// one counts up to 0 without changing the sprite.
		spriteCounter++;
		if(spriteCounter >31)
		{
			spriteCounter = 0;
		}
	}
}
