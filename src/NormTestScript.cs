using UnityEngine;

public class NormTestScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Fetches base transform ten million times and logs elapsed time, for comparison with the
	    // cached transform in PTestScript.
	    if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            var start = System.DateTime.Now;
            for (int i = 0; i < 10000000; i++)
            {
                var t = transform;
            }
            var stop = System.DateTime.Now;
            Utilities.LogMS(start, stop, "Normal");
        }
	}
}
