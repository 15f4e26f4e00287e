/*
 * Scrolls this renderer's texture sideways, with the offset set from total elapsed time so it
 * never accumulates per frame.
 */
using UnityEngine;

public class InfinityBackground : MonoBehaviour
{
    [SerializeField] private float speedBackground;


    private void Update()
    {
        MoveBackground();
    }

    private void MoveBackground()
    {
        Vector2 offset = new Vector2(Time.time * speedBackground, 0);
        // Reading material gives this renderer its own material instance, so the offset does not
        // reach other objects sharing the asset.
        GetComponent<Renderer>().material.mainTextureOffset = offset;
    }

}
