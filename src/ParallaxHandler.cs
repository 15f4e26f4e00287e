/*
 * Each frame, scrolls every listed sprite's material sideways by the player's horizontal input,
 * using custom shader properties.
 */
using System.Collections.Generic;
using UnityEngine;

public class ParallaxHandler : MonoBehaviour
{
    [SerializeField] private PlayerMovement playerMovement;
    [SerializeField] List<SpriteRenderer> parallaxLayers = new List< SpriteRenderer>();
    private void Update()
    {
        foreach (var item in parallaxLayers)
        {
            // Reading material gives each renderer its own instance, so layers keep separate
            // offsets.
            Vector2  currentOffset = item.material.GetVector("_Offset");
            float parallaxFactor = item.material.GetFloat("_ParallaxFactor");
            // The step is stored in _ParallaxDir and read back; e.g. input 1 with factor 0.02 adds
            // 0.02 to the x offset each frame.
            item.material.SetVector("_ParallaxDir",new Vector2(playerMovement.GetMoveX()*parallaxFactor,0));
            Vector2 parallaxDir = item.material.GetVector("_ParallaxDir");
            item.material.SetVector("_Offset",new Vector2(currentOffset.x+parallaxDir.x,0));
        }
    }
}
