using UnityEngine;

/// <summary>
/// Reads both axes but every branch is empty, so this component has no effect.
/// </summary>
public class Movement : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetAxis ("Horizontal") > 0) {
		} else if(Input.GetAxis ("Horizontal") < 0){			
		} else if(Input.GetAxis ("Horizontal") == 0) {
		}




		if (Input.GetAxis ("Vertical") > 0) {
		} else if(Input.GetAxis ("Vertical") < 0){			
		}
	}
}
