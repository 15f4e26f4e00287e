using UnityEngine;

/// <summary>
/// Platform that waits after the player lands, eases from A to B along a curve, launches the player
/// at B, then returns to A at constant speed.
/// </summary>
public class CelesteStylePlatform : MonoBehaviour
{
    [SerializeField]
    private float travelTimeToB = 2f; // Tempo em segundos para ir de A até B
    [SerializeField]
    private float returnSpeed = 3f; // Velocidade constante para retornar a A
    [SerializeField]
    private float maxImpulseForce = 10f; // Força máxima quando o player está em A
    [SerializeField]
    private float activationDelay = 1f; // Tempo em segundos antes de o movimento iniciar após subir na plataforma
    [SerializeField]
    private Transform pointA;         // Ponto inicial
    [SerializeField]
    private Transform pointB;         // Ponto final
    [SerializeField]
    private AnimationCurve speedCurve; // Curva para controlar a velocidade no trajeto de ida

    private bool movingToB = true;

    private float elapsedTime = 0f; // Tempo acumulado
    private bool isActivated = false; // Controle de ativação
    private GameObject player; // Referência ao player
    private float activationTimer = 0f; // Contador para o delay

    private void Update()
    {
        // Se o player estiver na plataforma
        if (player != null && !isActivated)
        {
            // The timer only counts while the player stays on; leaving resets it, so the delay
            // must be spent in one continuous stay.
            activationTimer += Time.deltaTime;

            // Verifica se o delay foi atingido
            if (activationTimer >= activationDelay)
            {
                isActivated = true;
                activationTimer = 0f; // Reseta o timer após ativar
            }
        }

        if (isActivated)
        {
            if (movingToB)
            {
                // Atualiza o tempo acumulado
                elapsedTime += Time.deltaTime / travelTimeToB;

                // Avalia a curva de velocidade
                float curveValue = speedCurve.Evaluate(elapsedTime);
                
                // The curve value is the fraction of the path from A to B; values outside 0..1 are
                // clamped by Lerp, so the platform never overshoots.
                transform.position = Vector3.Lerp(pointA.position, pointB.position, curveValue);
                
                if (elapsedTime >= 1f) // Quando chega ao ponto B
                {
                    // Aplica um impulso ao player
                    if (player != null)
                    {
                        ApplyImpulseToPlayer();
                    }

                    // Reinicia o tempo acumulado para o próximo trajeto de ida
                    elapsedTime = 0f;
                    movingToB = false; // Inicia o retorno
                    // Returning here skips the rest of this frame, so the return trip starts next
                    // Update.
                    return; // Evita mover para o início após aplicar o impulso
                }
            }
            else
            {
                // The return ignores the curve and moves at returnSpeed units per second.
                transform.position = Vector3.MoveTowards(transform.position, pointA.position, returnSpeed * Time.deltaTime);

                if (Vector3.Distance(transform.position, pointA.position) <= 0.01f) // Voltou ao ponto A
                {
                    movingToB = true; // Reinicia o ciclo
                    // Once back at A the platform stays still until a player is on it long enough
                    // again.
                    isActivated = false; // Desativa até o próximo ativação
                }
            }
        }
    }

    /// <summary>
    /// Full-strength launch along the A to B direction, used only when the platform reaches B.
    /// </summary>
    private void ApplyImpulseToPlayer()
    {
        Rigidbody2D playerRb = player.GetComponent<Rigidbody2D>();

        Vector2 impulseDirection = (pointB.position - pointA.position).normalized;

        playerRb.AddForce(impulseDirection * maxImpulseForce, ForceMode2D.Impulse);
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            player = collision.gameObject;
            // Parenting carries the player with the platform while riding; the exit handler undoes
            // it.
            player.transform.SetParent(transform);
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Calcula a distância proporcional ao sair
            ApplyImpulseProportionalToDistance();

            player.transform.SetParent(null);
            player = null; // Remove a referência
            activationTimer = 0f; // Reseta o timer
        }
    }

    private void ApplyImpulseProportionalToDistance()
    {
        // Only on the way to B; once launched at B the player gets no second impulse.
        if (player != null && movingToB)
        {
            // Calcula a distância atual entre a plataforma e B
            float distanceToB = Vector3.Distance(transform.position, pointB.position);

            // Calcula a força proporcional com base na distância (relativa ao trajeto completo)
            float totalDistance = Vector3.Distance(pointA.position, pointB.position);
            // Reversed InverseLerp gives 0 at A and 1 at B, e.g. leaving halfway gives half of
            // maxImpulseForce.
            float normalizedDistance = Mathf.InverseLerp(totalDistance, 0f, distanceToB);

            // Aplica a força proporcional
            float proportionalForce = maxImpulseForce * normalizedDistance;

            
            Rigidbody2D playerRb = player.GetComponent<Rigidbody2D>();
            Vector2 impulseDirection = (pointB.position - pointA.position).normalized;
            playerRb.AddForce(impulseDirection * proportionalForce, ForceMode2D.Impulse);
            
        }
    }

}
