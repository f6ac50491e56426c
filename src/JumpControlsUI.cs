using UnityEngine;

/// <summary>
/// The jump controls shown while the diver is on the board.
/// </summary>
public class JumpControlsUI : MonoBehaviour
{
    public int PowerLevel { get; set; }

    public bool IsInContactWithBoard { get; set; }

    /// <summary>
    /// The jump button: the first press starts the jump, a press while the diver touches the board
    /// raises the power level.
    /// </summary>
    public void Jump()
    {
        if (GameManager.Instance.Player.RBody.isKinematic)
        {
            GameManager.Instance.Player.StartJump();
        }
        else if (IsInContactWithBoard)
        {
            PowerLevel++;
            IsInContactWithBoard = false;
        }
    }
}
