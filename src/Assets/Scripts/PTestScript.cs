/*
 * Times ten million reads of the cached transform property inherited from PauseObjScript when key
 * 2 is pressed, and logs the elapsed time.
 */
using UnityEngine;
namespace Assets.Scripts
{
    public class PTestScript : PauseObjScript
    {
        // Use this for initialization
        void Start()
        {
            // Sets the cached transform the loop reads.
            Initialize();
        }


        protected override void NotPausedUpdate()
        {
            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                var start = System.DateTime.Now;
                for (int i = 0; i < 10000000; i++)
                {
                    var t = transform;
                }
                var stop = System.DateTime.Now;
                Utilities.LogMS(start, stop, "Pause");
            }
        }
    }
}
