using UnityEngine;

/// <summary>
/// Vertical platform that moves between pointV1 and pointV2 and throws a rider upward when the
/// rising speed reaches maxSpeed.
/// </summary>
public class MobilePlatform2 : MonoBehaviour
{
    [SerializeField] private float totalTime = 3f; // Tempo total para o ciclo completo
    [SerializeField] private float maxSpeed = 12f;
    [SerializeField] private bool isVertical = false; // Já está configurado para movimento vertical, isso é apenas um check
    private float currentSpeed = 0f;
    private float acceleration; // Aceleração calculada com base no tempo total
    private bool moveDown = true;

    public Transform pointV1; // Ponto inicial (vertical)
    public Transform pointV2; // Ponto final (vertical)

    private GameObject player;

    private void Start()
    {
        // Configura a distância total para movimento
        float totalDistance = Mathf.Abs(pointV1.position.y - pointV2.position.y);

        // Calcula a aceleração para cobrir ida e volta no tempo total
        acceleration = maxSpeed / (totalTime / 2); // Metade do tempo total para ida

        // Inicializa estado
        currentSpeed = 0f;
        moveDown = true;
    }

    private void Update()
    {
        VerticalMovement();
    }

    private void VerticalMovement()
    {
        if (moveDown)
        {
            // Faz a plataforma descer
            currentSpeed = Mathf.Max(0.5f, currentSpeed - acceleration * Time.deltaTime);
            transform.position = new Vector2(transform.position.x, transform.position.y - currentSpeed * Time.deltaTime);

            // Verifica se chegou ao ponto V2
            if (transform.position.y <= pointV2.position.y)
            {
                moveDown = false; // Começa a subir
            }
        }
        else
        {
            // Faz a plataforma subir
            currentSpeed = Mathf.Min(maxSpeed, currentSpeed + acceleration * Time.deltaTime);
            transform.position = new Vector2(transform.position.x, transform.position.y + currentSpeed * Time.deltaTime);

            // Verifica se chegou ao ponto V1
            if (transform.position.y >= pointV1.position.y)
            {
                moveDown = true; // Começa a descer novamente
            }
        }

        // Verifica se o player está na plataforma e a velocidade está no máximo
        if (player != null && Mathf.Approximately(currentSpeed, maxSpeed) && !moveDown)
        {
            // Aplica o impulso vertical
            Rigidbody2D playerRb = player.GetComponent<Rigidbody2D>();
            // Scaling by mass makes the player's gained upward velocity equal the platform speed
            // whatever the mass.
            playerRb.AddForce(new Vector2(0, currentSpeed * playerRb.mass), ForceMode2D.Impulse);
            // Clearing the reference stops a second launch on the same ride; the player must land
            // again.
            player = null;
        }


    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Registra o player na plataforma
            player = collision.gameObject;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            // Remove o player da plataforma
            player = null;
        }
    }



}
