/*
 * Spawns copies of the player sprite. While makeDashGhost is set, one ghost appears each time the
 * dash countdown runs out. makeJumpGhost yields a single ghost after its countdown and then clears
 * itself. Each ghost copies position, rotation, scale and the current sprite and is destroyed
 * after one second.
 */
using UnityEngine;

public class GhostPlayer : MonoBehaviour
{
    public float ghostDelayDash;
    public float ghostDelayJump;

    private float ghostDelayDashSeconds, ghostDelayJumpSeconds;

    public GameObject ghostPlayer;

    /// <summary>
    /// Only makeJumpGhost gets the explicit false; both bools default to false anyway.
    /// </summary>
    public bool makeDashGhost,makeJumpGhost = false;

    void Start()
    {
        ghostDelayDashSeconds = ghostDelayDash;
        ghostDelayJumpSeconds = ghostDelayJump;
    }

    void Update()
    {
        if(makeDashGhost)
        {
            if(ghostDelayDashSeconds > 0)
            ghostDelayDashSeconds -= Time.deltaTime;
            else
            {
                GenerateGhost();

                ghostDelayDashSeconds = ghostDelayDash;
            }
        }

        if(makeJumpGhost)
        {
            if(ghostDelayJumpSeconds > 0)
            ghostDelayJumpSeconds -= Time.deltaTime;
            else
            {
                GenerateGhost();
                makeJumpGhost = false;

                // After a jump ghost the countdown is set to 1 s; SetJumpGhost reloads
                // ghostDelayJump before the next one.
                ghostDelayJumpSeconds = 1f;
            }
        }
    }

    private void GenerateGhost()
    {
        GameObject currentGhost = Instantiate(ghostPlayer, transform.position, transform.rotation);

        Sprite currentSprite = GetComponent<SpriteRenderer>().sprite;

        currentGhost.transform.localScale = transform.localScale;

        currentGhost.GetComponent<SpriteRenderer>().sprite = currentSprite;

        Destroy(currentGhost,1f);
    }

    public void SetDashGhost()
    {
        makeDashGhost = true;
        SetDashDelay();
    }

    public void SetJumpGhost()
    {
        makeJumpGhost = true;
        SetJumpDelay();
    }

    private void SetDashDelay()
    {
        ghostDelayDashSeconds = ghostDelayDash;
    }

    private void SetJumpDelay()
    {
        ghostDelayJumpSeconds = ghostDelayJump;
    }
}
