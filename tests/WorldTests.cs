/*
 * Drives the game's scripts through scenes loaded by name or built inline, with components
 * configured by chained Set calls that name their fields. Each test presses or holds keys,
 * advances the host, and checks positions, velocities, material values, logged text or raised
 * events. Because the host is started per test, objects found by type or tag belong to that test's
 * scene.
 */
using Cinemachine;
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void CelestePlatformWaitsCarriesThePlayerToBLaunchesAndReturns()
    {
        GameObject platform = null;
        Host host = Play.Start(() =>
        {
            Program.Player(0f, 2.1f);
            platform = Program.Make("Platform", 0f, 0.5f);
            Program.Box<BoxCollider2D>(platform, 3f, 1f);
            platform.AddComponent<CelesteStylePlatform>().Set("pointA", Program.Make("A", 0f, 0.5f).transform)
                .Set("pointB", Program.Make("B", 0f, 4.5f).transform).Set("activationDelay", 0.5f).Set("travelTimeToB", 1f)
                .Set("speedCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)));
        });

        // activationDelay is 0.5, so after 0.4 s the platform still sits at A (y 0.5), yet the
        // player standing on it is already parented to it.
        host.Run(0.4f);
        Assert.Equal(0.5f, platform.transform.position.y, 2);
        Assert.Equal(platform.transform, Play.Player.transform.parent);
        // At 1.0 s in total the platform has been moving toward B (y 4.5) for about 0.5 s along
        // the linear speedCurve, with the player above it.
        host.Run(0.6f);
        Assert.True(platform.transform.position.y > 1f && Play.Player.transform.position.y > platform.transform.position.y);
        // The launch is only brief, so the peak upward velocity over 60 frames is taken rather
        // than a single reading.
        float launch = Play.MaxOver(host, 60, () => Play.Player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.InRange(launch, 8f, 10f);
        // Negating both the readings and the result turns MaxOver into a minimum: the lowest y
        // over 100 frames must be A's height again.
        Assert.Equal(0.5f, -Play.MaxOver(host, 100, () => -platform.transform.position.y), 2);
    }

    [Fact]
    public void MobilePlatformSinksRisesAndThrowsItsRiderAtFullSpeed()
    {
        GameObject platform = null;
        Host host = Play.Start(() =>
        {
            Program.Player(0f, 5.6f);
            platform = Program.Make("Platform", 0f, 4f);
            Program.Box<BoxCollider2D>(platform, 3f, 1f);
            MobilePlatform2 mobile = platform.AddComponent<MobilePlatform2>().Set("totalTime", 2f).Set("maxSpeed", 6f);
            mobile.pointV1 = Program.Make("V1", 0f, 4f).transform;
            mobile.pointV2 = Program.Make("V2", 0f, 0f).transform;
        });

        // V1 is at y 4 and V2 at y 0, so after 1 s the platform must have sunk below 3.7.
        host.Run(1f);
        Assert.True(platform.transform.position.y < 3.7f);
        float lowest = float.MaxValue, fastest = 0f;
        // Each frame the lowest platform height and the player's highest upward speed are read
        // before Run; the platform must nearly reach V2 and the rider must exceed 4 against
        // maxSpeed 6.
        for (int i = 0; i < 500; i++, host.Run())
        {
            lowest = Mathf.Min(lowest, platform.transform.position.y);
            fastest = Mathf.Max(fastest, Play.Player.GetComponent<Rigidbody2D>().velocity.y);
        }
        Assert.True(lowest < 0.1f);
        Assert.True(fastest > 4f);
    }

    [Fact]
    public void DownDropsThroughAOneWayPlatform()
    {
        Host host = Play.Start(() =>
        {
            Program.Ground(0f, -0.5f, 20f, 1f);
            GameObject ledge = Program.Make("Ledge", 0f, 3f, tag: "OneWayPlatform", layer: Program.GroundLayer);
            Program.Box<CompositeCollider2D>(ledge, 4f, 0.2f);
            Program.Player(0f, 4.2f);
        });
        host.Run(0.5f);
        // Both asserted heights sit one unit above a top surface: the ledge top is 3 + 0.1 = 3.1,
        // giving 4.1, and the ground top is -0.5 + 0.5 = 0, giving 1.
        Assert.Equal(4.1f, Play.Player.transform.position.y, 1);

        host.Press(KeyCode.S);
        host.Run(1f);
        Assert.Equal(1f, Play.Player.transform.position.y, 1);
    }

    [Fact]
    public void CameraFollowsForwardOnlyAndThePanelFollowsThePlayer()
    {
        GameObject panel = null;
        Host host = Play.Start(() =>
        {
            Program.Level1();
            panel = new GameObject("Panel");
            panel.AddComponent<CanvasFollowPlayer>().playerTransform = GameObject.FindWithTag("Player").transform;
        });
        Transform camera = Camera.main.transform;
        host.Hold(KeyCode.RightArrow);
        host.Run(1f);
        host.Release(KeyCode.RightArrow);
        host.Run(1f);
        // After a second of holding right and a second of rest, the camera's x must match the
        // player's to one decimal place.
        Assert.Equal(Play.Player.transform.position.x, camera.position.x, 1);
        // The panel must sit exactly one unit above the player and face the camera's forward
        // direction.
        Assert.Equal(Play.Player.transform.position + new Vector3(0f, 1f, 0f), panel.transform.position);
        Assert.Equal(camera.forward, panel.transform.forward);

        float x = camera.position.x;
        // Moving the player back to x 2 must leave the camera x exactly where it was, so the
        // camera does not follow backwards.
        Play.Teleport(Play.Player, 2f, 1f);
        host.Run(0.5f);
        Assert.Equal(x, camera.position.x);
    }

    [Fact]
    public void BackgroundsScrollWithThePlayerAndWithTime()
    {
        SpriteRenderer near = null, far = null, sky = null;
        Host host = Play.Start(() =>
        {
            Program.Level1();
            near = new GameObject("Near").AddComponent<SpriteRenderer>();
            far = new GameObject("Far").AddComponent<SpriteRenderer>();
            near.material.SetFloat("_ParallaxFactor", 0.5f);
            far.material.SetFloat("_ParallaxFactor", 0.1f);
            new GameObject("Parallax").AddComponent<ParallaxHandler>()
                .Set("playerMovement", GameObject.FindWithTag("Player").GetComponent<PlayerMovement>())
                .Set("parallaxLayers", new System.Collections.Generic.List<SpriteRenderer> { near, far });
            sky = new GameObject("Sky").AddComponent<SpriteRenderer>();
            sky.gameObject.AddComponent<InfinityBackground>().Set("speedBackground", 0.1f);
        });
        host.Run(4);
        // Before any movement the near layer's offset is still 0.
        Assert.Equal(0f, near.material.GetVector("_Offset").x);

        host.Hold(KeyCode.RightArrow);
        host.Run(10);
        // Both offsets are the layer's factor times the same 10: 0.5 gives 5 and 0.1 gives 1.
        Assert.Equal(5f, near.material.GetVector("_Offset").x, 1);
        Assert.Equal(1f, far.material.GetVector("_Offset").x, 1);
        // The sky offset tracks elapsed time alone: Time.time times speedBackground 0.1.
        Assert.Equal(Time.time * 0.1f, sky.material.mainTextureOffset.x, 2);
    }

    [Fact]
    public void AudioChecksReportListenersAndCollectSources()
    {
        string one = Play.Output(() => Play.Start("Menu"));
        // The Menu scene must log the single-listener message naming Main Camera and collect 3
        // audio sources.
        Assert.Contains("Apenas um AudioListener encontrado no GameObject: Main Camera", one);
        Assert.Equal(3, Play.Find<AudioSourceChecker>().audioSources.Length);

        string two = Play.Output(() => Play.Start(() =>
        {
            new GameObject("Ears").AddComponent<AudioListener>();
            new GameObject("More ears").AddComponent<AudioListener>();
            new GameObject("Checks").AddComponent<AudioListenerFinder>();
        }));
        // With two listeners in the scene, the finder must log the multiple-listener message and
        // name "More ears".
        Assert.Contains("Múltiplos AudioListeners encontrados:", two);
        Assert.Contains("AudioListener encontrado no GameObject: More ears", two);
    }

    [Fact]
    public void EarlierPlayerMovesJumpsDashesDiesAndRestartsLevel1()
    {
        GameObject player = null;
        Host host = null;
        Play.Output(() => host = Play.Start(() =>
        {
            Program.Ground(0f, -0.5f, 100f, 1f);
            GameObject camera = new GameObject("Camera");
            camera.AddComponent<CinemachineVirtualCamera>().AddCinemachineComponent<CinemachineBasicMultiChannelPerlin>();
            player = Program.Make("Player", 0f, 1f, tag: "Player");
            player.AddComponent<Rigidbody2D>().gravityScale = 4f;
            Program.Box<CapsuleCollider2D>(player, 1f, 2f);
            player.AddComponent<Animator>();
            player.AddComponent<SpriteRenderer>();
            player.AddComponent<Knockback>();
            player.AddComponent<HealthSystem>().Set("currentHealth", 1f).Set("maxHealth", 1f).Set("portraitAnim", camera.AddComponent<Animator>());
            player.AddComponent<RangedAttack>();
            player.AddComponent<BetterJumping>();
            GhostPlayer ghost = player.AddComponent<GhostPlayer>();
            ghost.ghostPlayer = Host.Prefab(new GameObject("Ghost"));
            ghost.ghostPlayer.AddComponent<SpriteRenderer>();
            Dash dash = player.AddComponent<Dash>().Set("camShake", camera.AddComponent<CameraShake>())
                .Set("playerMovement", player.AddComponent<PlayerMovement>());
            // The layer index is turned into a LayerMask bit by shifting, so for example layer 3
            // would give 8.
            player.AddComponent<Player_>().Set("dash", dash).Set("ghost", ghost).Set("tr", player.AddComponent<TrailRenderer>())
                .Set("groundLayer", (LayerMask)(1 << Program.GroundLayer)).Set("groundCheck", Program.Make("GroundCheck", 0f, -0.1f, player.transform).transform);
        }));
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();

        host.Hold(KeyCode.RightArrow);
        host.Run(0.5f);
        host.Release(KeyCode.RightArrow);
        Assert.True(player.transform.position.x > 2.5f);
        host.Press(KeyCode.Space);
        // Space is checked with no Run in between, so the jump velocity must be set within the
        // press itself.
        Assert.True(body.velocity.y > 5f);
        host.Run(1f);
        host.Press(KeyCode.LeftShift);
        // The dash must set gravityScale to 0 at once, also without a Run.
        Assert.Equal(0f, body.gravityScale);
        host.Run(0.5f);

        // A hit of 1 empties the 1-point health, so the Death flag is set and the capsule becomes
        // a trigger; 2.5 s later the host must have reloaded Level_1.
        player.GetComponent<HealthSystem>().OnHit(1f);
        host.Run(0.2f);
        Assert.True(player.GetComponent<Animator>().GetBool("Death"));
        Assert.True(player.GetComponent<CapsuleCollider2D>().isTrigger);
        host.Run(2.5f);
        Assert.Equal("Level_1", host.Scene);
    }

    [Fact]
    public void TakeDamageRaisesOnDamagedWithTheDamageAndAttacker()
    {
        Play.Start(() => new GameObject("Target").AddComponent<Damageable>());
        GameObject attacker = new GameObject("Attacker");
        DamageEventArgs received = null;
        // Find is called twice; with a single Damageable in the scene, both calls return the same
        // component.
        Play.Find<Damageable>().OnDamaged += (sender, args) => received = args;

        Play.Find<Damageable>().TakeDamage(2f, attacker);

        // The handler must already have run when TakeDamage returns, passing the amount 2 and the
        // same attacker instance.
        Assert.Equal(2f, received.DamageAmount);
        Assert.Same(attacker, received.Attacker);
    }
}
