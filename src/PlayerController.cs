/*
 * Controls the player body through a bounce phase and an airborne phase. Each exit from a
 * collision while bouncing launches it. After the bounces it flies along JumpDirection, tracks its
 * peak speed and accepts sideways mouse pushes. Its first collision after bouncing ends uses that
 * speed to reduce the pool and starts the splash.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : PausePhys2DObjScript
{

    float maxSpeed = 0f;
    [SerializeField] Collider2D feetCollider;

    public float Width { set; get; }
    public float Height { set; get; }

    public bool CanApplyForce { get; set; }
    public int NbrBounces { get; set; }
    /// <summary>
    /// NbrBounces counts ApplyForce calls, so bouncing lasts until that count reaches
    /// Constants.BOUNCES.
    /// </summary>
    public bool IsBouncing { get { return NbrBounces < Constants.BOUNCES; } }
    public bool HitWater { get; set; }

    const float MAX_WIDTH_SCALE = 4;
    const float MIN_WIDTH_SCALE = .8f;

    public Vector2 JumpDirection { get; set; }

    void Awake () {
        Initialize();
        NbrBounces = 0;
        HitWater = false;

        JumpDirection = new Vector2(1, 6);
        // Normalizing (1, 6) gives roughly (0.164, 0.986), a steep forward launch direction.
        JumpDirection = JumpDirection.normalized;

        // width upgrade trait, get from GameManager's playerupgrades
        gameObject.transform.localScale = new Vector3((GameManager.Instance.PlayerUpgrades[UpgradeTrait.Width] / 30f * (MAX_WIDTH_SCALE - MIN_WIDTH_SCALE)) + MIN_WIDTH_SCALE, 1, 1);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // HitWater latches, so the splash runs once; disabling the feet collider afterwards stops
        // further contact through it.
        if (!IsBouncing && !HitWater)
        {
            HitWater = true;
            Debug.Log("IMPACT: " + maxSpeed);

            GameManager.Instance.Pool.Reduce(maxSpeed / GameManager.Instance.Pool.EmptySpeed);
            AudioManager.Instance.PlayOneShot(SoundType.Splash);
            GameManager.Instance.ChangeState(GameState.Splash);
            feetCollider.enabled = false;
        }
    }

    protected void OnCollisionExit2D(Collision2D collision)
    {
        // The timer is reset after each launch and advanced in NotPausedUpdate, so exits within
        // 0.1 seconds of the last launch are ignored.
        if(IsBouncing && timer > .1)
        {
            // The force grows with the jump UI power level and with BoardLength; for example, a
            // BoardLength of 10 doubles the multiplied part.
            ApplyForce(Constants.POWER_LEVEL_BASE + UIManager.Instance.Jump.PowerLevel * Constants.POWER_LEVEL_MULTIPLIER * (1 + GameManager.Instance.PlayerUpgrades[UpgradeTrait.BoardLength] / 10f));
            timer = 0;
        }
    }

    // To know if player is in contact with the rink, so we can launch it (ApplyForce)
    void OnCollisionStay2D(Collision2D collision)
    {
        if(UIManager.Instance.Jump != null)
        {
            if (IsBouncing)
            {
                UIManager.Instance.Jump.IsInContactWithBoard = true;
            }
        }
    }

    public void StartJump ()
    {
        RBody.isKinematic = false;
        RBody.AddForce(new Vector2(0, 1) * 20000, ForceMode2D.Impulse);

    }

    float timer = 0;

    protected override void NotPausedUpdate()
    {
        if (!IsBouncing)
        {
            if(!RBody.isKinematic)
            {

                float speed = RBody.velocity.magnitude;
                if(speed > maxSpeed)
                {
                    maxSpeed = speed;
                }

                if (Input.GetMouseButtonDown(0) && GameManager.Instance.State == GameState.InAir)
                {
                    // The impulse x is the horizontal distance from player to mouse times Agility
                    // times 150; for example, 2 units with an Agility of 3 gives 900.
                    RBody.AddForce(new Vector2((Utilities.MousePosition - (Vector2)transform.position).x, 0f) * GameManager.Instance.PlayerUpgrades[UpgradeTrait.Agility] * 150, ForceMode2D.Impulse);
                }
            }
        }
        timer += Time.deltaTime;
    }

    

    public void ApplyForce(float force)
    {
        // IF THE PLAYER HASN'T REACHED 3 BOUNCES YET
        if(NbrBounces < 2)
        {
            Debug.Log("ApplyForce");
            RBody.AddForce(new Vector2(0, 1) * force, ForceMode2D.Impulse);
        }
        else
        {
            Debug.Log("ApplyForce: " + JumpDirection);
            // The third and later calls (NbrBounces 2 or more) launch along JumpDirection with
            // rotation frozen and enter InAir.
            RBody.constraints = RigidbodyConstraints2D.FreezeRotation;
            RBody.AddForce(JumpDirection * force, ForceMode2D.Impulse);
            GameManager.Instance.ChangeState(GameState.InAir);
        }
        NbrBounces++;
    }

}
