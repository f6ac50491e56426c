using UnityEngine;

public class FallScript : MonoBehaviour {
	private Rigidbody2D rbody;
	// Use this for initialization
	void Start () {
		rbody = GetComponent<Rigidbody2D>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnCollisionStay2D(Collision2D coll) 
	{
		// Turns the collider off once the body is no longer falling, so it passes through what it
		// rests on.
		if (rbody.velocity.y >= 0) {
			GetComponent<Collider2D>().enabled = false;
		}
	}
}
