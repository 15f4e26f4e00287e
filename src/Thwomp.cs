/*
 * Falling trap that hangs at its start position with gravity off, drops when ActiveGravity is
 * called while armed, then floats back and re-arms. mayFall is set only when within 0.1 of the
 * start and cleared by any collision. Climb speed and gravity scale both come from the settings
 * speed.
 */
using UnityEngine;

public class Thwomp : EnemyMelee
{
    private Vector3 startPosition;
    [SerializeField] protected float maxTimeToClimb;
    private float currentTimeToClimb;
    private float speedToClimb;
    private float gravityForce;
    private bool mayFall;
    private bool itFell;

    public AudioSource audioSource;
    public AudioClip soundClip;


    private Animator anim;


    protected override void Awake()
    {
        base.Awake();
        anim = GetComponent<Animator>();
    }

    public void PlaySound()
    {
        if (audioSource != null && soundClip != null)
        {
            audioSource.PlayOneShot(soundClip);
        }
    }


    public override void Start()
    {
        base.Start();
        mayFall = false;
        itFell = false;
        currentTimeToClimb = maxTimeToClimb;
        speedToClimb = speed;
        gravityForce = speed;
        startPosition = transform.position;
        // Zero gravity keeps it hanging until ActiveGravity runs.
        rbEnemy.gravityScale = 0;
    }

    public override void Behaviour()
    {
        StartTimerToClimb();
    }

    public void ActiveGravity(){
        // Calls while climbing or after landing do nothing, because mayFall is false then.
        if(mayFall){
            itFell = true;
            rbEnemy.gravityScale = gravityForce;


            anim.SetBool("Fall",true);
        }
    }

    void StartTimerToClimb(){
        // The climb timer starts when the drop starts, not on landing; e.g. maxTimeToClimb 2 turns
        // gravity off 2 seconds after the drop.
        if(itFell){
            currentTimeToClimb -= Time.deltaTime;
            if(currentTimeToClimb <= 0){
                itFell = false;
                rbEnemy.gravityScale = 0;
                currentTimeToClimb = maxTimeToClimb;
            }
        }
        else{
            // The 0.1 tolerance avoids waiting for an exact return; within it the trap re-arms.
            if(Vector3.Distance(transform.position, startPosition) > 0.1f)
            {
                anim.SetBool("Attack",false);
                anim.SetBool("Climb",true);


                // The climb moves the transform directly at a constant rate rather than using
                // physics.
                transform.position = Vector3.MoveTowards(transform.position, startPosition, speedToClimb * Time.deltaTime);
                mayFall = false;
            }
            else
            {
                anim.SetBool("Climb",false);
                mayFall = true;
            }
        }

    }
    /// <summary>
    /// Any collision, not only with the player, ends the fall animation and disarms it.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        anim.SetBool("Fall",false);
        anim.SetBool("Attack", true);
        mayFall = false;
    }
}
