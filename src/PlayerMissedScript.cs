/*
 * Switches the game to the rewards state whenever any 2D collider enters this trigger.
 */
using UnityEngine;

public class PlayerMissedScript : MonoBehaviour {

    void OnTriggerEnter2D(Collider2D colider)
    {
        Debug.Log("ASD");

        GameManager.Instance.ChangeState(GameState.Rewards);
    }
}
