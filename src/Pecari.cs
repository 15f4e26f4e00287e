/*
 * Ground enemy that patrols between two points. When alerted it stops, waits alertTime, then
 * charges along x toward the player for raceTime before resetting. Behaviour picks the state each
 * manager step: a post-race walk cooldown first, then racing, alert or patrol. The ActiveRace
 * trigger component calls ActiveInAlert, and touching the player also ends a charge.
 */
using UnityEngine;
using Pathfinding;

public class Pecari : EnemyMelee
{
    /// <summary>
    /// Patrol speed kept from the settings so walking can resume after a charge.
    /// </summary>
    private float walkSpeed;

    [SerializeField] protected float raceSpeed;
    [SerializeField] protected float alertTime;
    private float currentAlertTime;
    [SerializeField] protected float raceTime;
    private float currentRaceTime;
    [SerializeField] protected float walkTime;
    private float currentWalkTime;
    private bool isRuning;
    private bool inAlert;
    
    private Vector3 playerPosition;
    private Player player;

    [SerializeField] protected Transform vision1, vision2;
    /// <summary>
    /// Patrol bounds: left of point1 forces right, right of point2 forces left.
    /// </summary>
    [SerializeField] protected Transform point1, point2;

    private Animator anim;

    public AudioSource audioSource;
    public AudioClip soundClip;

    protected override void Awake()
    {
        base.Awake();
        anim = GetComponent<Animator>();
    }

    public override void Start()
    { 
        base.Start();
        
        walkSpeed = speed; 

        // currentWalkTime starts at 0, so patrol and alert are available from the first step.
        currentAlertTime = alertTime; 
        
        currentRaceTime = raceTime; 

        isRuning = false;
        inAlert = false;

        player = FindObjectOfType<Player>();
    }

    public override void Behaviour(){
        // While the walk cooldown runs, only patrol happens, and ActiveInAlert refuses to start a
        // new alert.
        if(currentWalkTime <= 0){
            
            if(isRuning){
                OnTheRace();
            } else if(inAlert){
                IsInAlert();
            } else {
                MovementX();
            }

        } else {
            currentWalkTime -= Time.deltaTime;
            MovementX();
        }
    }

    public void IsInAlert(){
        if(!isRuning){
            // The alert counts down only while not already charging; at zero the charge starts.
            currentAlertTime -= Time.deltaTime;
            if(currentAlertTime <= 0){ 
                ActiveRace();
            }
        }

        
    }

    public void ActiveInAlert(){
        // The inAlert guard makes repeated trigger calls a no-op, so the sound plays once per
        // alert.
        if(currentWalkTime <= 0 && !inAlert){
            inAlert = true;
            // direction*0 is zero: horizontal motion stops and vertical velocity is kept.
            rbEnemy.velocity = new Vector2(direction*0, rbEnemy.velocity.y); 
            anim.SetBool("Idle",true);

            PlaySound();
        }
    }

    public void  ActiveRace(){
        isRuning = true;

        anim.SetBool("Idle",false);
        anim.SetBool("Run",true);
    }

    private void OnTheRace(){ 
        // The charge moves the transform directly toward the player's x and keeps its own height.
        playerPosition = player.transform.position;
        Vector3 target = new Vector3(playerPosition.x, transform.position.y, transform.position.z);
        transform.position = Vector3.MoveTowards(transform.position, target, raceSpeed * Time.deltaTime);

        // direction is set pointing away from the player; e.g. player on the left gives 1, so
        // DeactiveRace walks it off to the right.
        if(playerPosition.x < transform.position.x) { 
            transform.localScale = new Vector3(-Mathf.Abs(transform.localScale.x) * initialDirection,transform.localScale.y,transform.localScale.z);
            direction = 1;
        } else{
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * initialDirection,transform.localScale.y,transform.localScale.z);
            direction = -1;
        }

        // The charge ends after raceTime even if the player was never reached.
        currentRaceTime -= Time.deltaTime;
        if(currentRaceTime <= 0){
            DeactiveRace();
        }

    }

    /// <summary>
    /// Resets every timer and starts the walk cooldown, during which Behaviour only patrols.
    /// </summary>
    public void DeactiveRace(){
        isRuning = false;
        inAlert = false;

        currentAlertTime = alertTime;
        currentRaceTime = raceTime;
        currentWalkTime = walkTime; 
        // Walking resumes at patrol speed in the direction the charge last set.
        rbEnemy.velocity = new Vector2(walkSpeed*direction, rbEnemy.velocity.y);

        anim.SetBool("Run",false);

    }

    void OnCollisionEnter2D(Collision2D collision){
        // Any contact with the player ends a charge, and also restarts the cooldown when not
        // charging.
        if(collision.gameObject.tag == "Player")
        {
           DeactiveRace();
        }
        
    }

    protected void MovementX() { 
        // Logs and skips the step, so a missing reference leaves the enemy without patrol
        // movement.
        if (vision1 == null || vision2 == null || point1 == null || point2 == null || rbEnemy == null)
        {
            Debug.LogError("algo não foi atribuído corretamente não foi atribuída!");
            return;
        }

        // Detecta colisão usando Linecast
        bool wasColliding = isColliding;
        // The mask comes from the settings layer; the hit is tracked to detect its first step.
        isColliding = Physics2D.Linecast(vision1.position, vision2.position, layer);
        Debug.DrawLine(vision1.position, vision2.position, Color.blue);

        // Lógica de movimento usando points
        if (transform.position.x < point1.position.x) {
            direction = 1; 
        } else if (transform.position.x > point2.position.x) {
            direction = -1;
        } else if (isColliding && !wasColliding) {  
            // Flips once when the linecast starts hitting, so a hit that lasts several steps does
            // not flip it back.
            direction *= -1; 
        }

        // Inverte a escala do inimigo para refletir a direção do movimento
        transform.localScale = new Vector2(Mathf.Abs(transform.localScale.x) * direction * initialDirection, transform.localScale.y);

        // Aplica movimento na direção atual
        rbEnemy.velocity = new Vector2(speed * direction, rbEnemy.velocity.y);
    }

    private void PlaySound()
    {
        if (audioSource != null && soundClip != null)
        {
            audioSource.PlayOneShot(soundClip);
        }
        else
        {
            Debug.LogWarning("AudioSource ou AudioClip não configurado!");
        }
    }
}
