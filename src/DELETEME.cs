using UnityEngine;

public class DELETEME : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Unpauses on start so paused objects begin updating in this scene.
		GameManager.Instance.Paused = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
