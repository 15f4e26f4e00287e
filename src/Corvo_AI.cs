/*
 * Flying enemy steered by the A* Pathfinding AIPath and AIDestinationSetter components. Each
 * Behaviour call, made from the enemy manager, faces the sprite along the path's desired velocity.
 * It also plays a sound at random intervals while the player is within detectionRadius. It sends
 * the destination setter after the player inside distanceDetectTarget and otherwise back to a
 * marker at its spawn point.
 */
using Pathfinding;
using UnityEngine;

public class Corvo_AI : EnemyMelee
{
    public AIPath aiPath;
    public AudioSource audioSource;
    public AudioClip soundClip;
    public float detectionRadius;
    public float distanceDetectTarget;
    public float soundIntervalMin;
    public float soundIntervalMax;
    public AIDestinationSetter aIDestinationSetter;

    private Transform player; 
    private Transform initialPositionTransform;
    private float nextSoundTime;

    public override void Start(){
        base.Start();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // Cria um ponto fixo para voltar
        initialPositionTransform = new GameObject("InitialPosition").transform;
        // The marker is a separate root object, so it stays put while this enemy moves.
        initialPositionTransform.position = transform.position;

        // Configura o temporizador de som
        SetNextSoundTime();
    }

    public override void Behaviour(){
        // The ±0.01 dead zone leaves facing unchanged when horizontal velocity is near zero;
        // moving right sets x scale to -1, moving left to 1.
        if(aiPath.desiredVelocity.x >= 0.01f)
        {
            transform.localScale = new Vector3(-1f,1f,1f);
        }
        else if(aiPath.desiredVelocity.x <= -0.01f)
        {
            transform.localScale = new Vector3(1f,1f,1f);
        }

        // Sound and chase use separate radii, so the enemy can be heard without chasing or chase
        // without sound, depending on which radius is larger.
        CheckPlayerDistanceAndPlaySound();
        CheckPlayerDistanceSetTarget();
    }

    private void CheckPlayerDistanceAndPlaySound()
    {
        if (player == null) return;

        // Verifica a distância até o jogador
        if (Vector2.Distance(transform.position, player.position) <= detectionRadius)
        {
            // nextSoundTime is only rescheduled after a sound plays, so a player who returns after
            // that time has passed triggers the sound at once.
            if (Time.time >= nextSoundTime)
            {
                PlaySound();
                SetNextSoundTime(); // Atualiza o tempo para o próximo som
            }
        }
    }

    private void CheckPlayerDistanceSetTarget(){
        if (player == null) return;

        // The target is reassigned on every call, so leaving the radius sends the enemy home
        // immediately.
        if (Vector2.Distance(transform.position, player.position) <= distanceDetectTarget)
        {
            aIDestinationSetter.target = player;
        }
        else
        {
            aIDestinationSetter.target = initialPositionTransform;
        }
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

    private void SetNextSoundTime()
    {
        // For example, min 2 and max 5 at Time.time 10 schedule the next sound between 12 and 15.
        nextSoundTime = Time.time + Random.Range(soundIntervalMin, soundIntervalMax);
    }

    private void OnDrawGizmosSelected()
    {
        // Desenha a área de detecção do jogador
        Gizmos.color = Color.red;
        // Red marks the sound radius and yellow the chase radius, shown only while the object is
        // selected.
        Gizmos.DrawWireSphere(transform.position, detectionRadius);
        
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, distanceDetectTarget);
    }
}
