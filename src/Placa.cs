using UnityEngine;

/// <summary>
/// After the first trigger contact, mirrors the sign horizontally once per frame, totalRotation + 1
/// times.
/// </summary>
public class Placa : MonoBehaviour {
	public bool hit;
	public int rotationCount;
	public int totalRotation;
	void OnTriggerEnter2D(Collider2D other) {
		hit = true;
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(hit && rotationCount <= totalRotation)
		{
			this.transform.localScale = new Vector3(-this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
			rotationCount++;
		}
	}
}
