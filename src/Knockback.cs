/*
 * Holds knockback settings; each trigger restarts timer at the full duration, e.g. 1.5 s, and
 * records the side.
 */
using UnityEngine;

public class Knockback : MonoBehaviour
{
    public float forceX = 8f;
    public float forceY = 4f;
    public float duration = 1.5f;
    public float timer;
    public bool isRight;

    public void TriggerKnockback(bool isRight)
    {
        timer = duration;
        this.isRight = isRight;
    }
}
