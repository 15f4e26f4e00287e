/*
 * Each physics step, eases the camera toward the player on x and y, with x clamped between minX
 * and maxX.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField] private Transform player;
    [SerializeField] private int minX,maxX;
    [SerializeField] private float timeLerp;

    void Start()
    {
        player = GameObject.FindWithTag("Player").transform;
    }

    void FixedUpdate()
    {
        // The camera only follows while the player is level with or right of it, so it never moves
        // back left.
        if (player.position.x >= transform.position.x)
        {
            Vector3 vectorAux = new Vector3(Mathf.Clamp(player.position.x,minX,maxX),player.position.y,transform.position.z);
            // timeLerp is the fraction of the gap closed per step; e.g. 0.1 covers a tenth of the
            // remaining distance each physics step.
            vectorAux = Vector3.Lerp(transform.position, vectorAux, timeLerp);
            transform.position = vectorAux;
        }
    }
}
