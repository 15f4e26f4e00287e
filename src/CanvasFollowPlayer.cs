using UnityEngine;

/// <summary>
/// Keeps a panel over the player and turned to match the camera.
/// </summary>
public class CanvasFollowPlayer : MonoBehaviour
{

    public Vector3 offset = new Vector3(0f, 1f, 0f);
    public Transform playerTransform; // Referência para o transform do player

    /// <summary>
    /// LateUpdate runs after the player has moved this frame, so the panel does not trail by a
    /// frame.
    /// </summary>
    void LateUpdate()
    {
        if (playerTransform != null)
        {
            // Copia apenas a posição do player e adiciona o offset
            transform.position = playerTransform.position + offset;

            // Gira o Canvas para que o "forward" fique alinhado com o da câmera
            transform.LookAt(transform.position + Camera.main.transform.forward);
        }
    }

}
