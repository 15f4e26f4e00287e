using UnityEngine;

public class Tatu : EnemyMelee
{

    [SerializeField] protected Transform vision1, vision2;
    [SerializeField] protected Transform point1, point2;

    public AudioSource audioSource;
    public AudioClip soundClip;
    public float detectionRadius;
    public float soundIntervalMin;
    public float soundIntervalMax;
    private Transform player;
    private float nextSoundTime;

    public override void Start(){
        base.Start();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        SetNextSoundTime();
    }

    public override void Behaviour(){
        MovementX();
        CheckPlayerDistanceAndPlaySound();
    }

    protected void MovementX() { 
        // Detecta colisão usando Linecast
        bool wasColliding = isColliding;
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

    private void CheckPlayerDistanceAndPlaySound()
    {
        if (player == null) return;

        // Verifica a distância até o jogador
        if (Vector2.Distance(transform.position, player.position) <= detectionRadius)
        {
            if (Time.time >= nextSoundTime)
            {
                PlaySound();
                SetNextSoundTime(); // Atualiza o tempo para o próximo som
            }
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
        nextSoundTime = Time.time + Random.Range(soundIntervalMin, soundIntervalMax);
    }

    private void OnDrawGizmosSelected()
    {
        // Desenha a área de detecção do jogador
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, detectionRadius);
    }
}
