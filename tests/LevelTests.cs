/*
 * Drives the first level, built by Program.Level1 or loaded as Level_1 through Play.Start, with
 * held, released and pressed keys to check dialogue, running, jumping, wall moves, the dash,
 * combat, health, coins, the exit and the restart and menu keys. The Host feeds keys to the Input
 * stub, which turns changes between frames into Down and Up edges. Private state is read through
 * Play.Get, and Play.Player is looked up again each time, so it finds the new player after a
 * reload.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Read on each access, so it reflects the player of the current scene.
    /// </summary>
    private static float Health => Play.Player.GetComponent<HealthSystem>().GetCurrentHealth();

    [Fact]
    public void NpcDialogueTypesSkipsAdvancesAndEnds()
    {
        Host host = Play.Start(() =>
        {
            Program.Level1();
            // Another NPC, out of range, must leave the dialogue open.
            GameObject other = Program.Make("OtherNPC", 30f, 1f);
            other.AddComponent<Animator>();
            other.AddComponent<NPC_Dialogue>().Set("tmpText", Program.Text("OtherPrompt", other.transform));
        });
        // x 6 is beside the level's NPC; one step later its prompt shows.
        Play.Teleport(Play.Player, 6f, 1f);
        host.Run();
        DialogueUI ui = Play.Find<DialogueUI>();
        // Child 1 of the dialogue UI holds the speaker's name and child 2 the spoken text.
        TMP_Text name = ui.transform.GetChild(1).GetComponent<TMP_Text>(), talk = ui.transform.GetChild(2).GetComponent<TMP_Text>();
        Image weapons = Play.Get<Image>(ui, "weaponsImage"), dashIcon = Play.Get<Image>(Play.Find<DashUI>(), "dashImage");
        Assert.True(Play.Get<TMP_Text>(Play.Find<NPC_Dialogue>(), "tmpText").enabled);

        host.Press(KeyCode.E);
        Assert.Equal("Deusa", name.text);
        // Right after E the first line is only partly typed; the full line appears about a second
        // later.
        Assert.StartsWith("A ", talk.text);
        Assert.NotEqual("A floresta está doente.", talk.text);
        // The weapon and dash icons stay hidden while the dialogue is open and come back 0.6 s
        // after it ends.
        Assert.False(weapons.enabled || dashIcon.enabled);
        host.Run(1f);
        Assert.Equal("A floresta está doente.", talk.text);

        host.Press(KeyCode.Return);
        Assert.NotEqual("Traga os guaranás.", talk.text);
        // Return while a line is still typing shows the whole line at once instead of moving on.
        host.Press(KeyCode.Return);
        Assert.Equal("Traga os guaranás.", talk.text);
        // With the last line shown, Return ends the dialogue and clears the text.
        host.Press(KeyCode.Return);
        Assert.Equal("", talk.text);
        Assert.False(Play.Find<DialogueSystem>().isStartedDialogue());
        host.Run(0.6f);
        Assert.True(weapons.enabled && dashIcon.enabled);
    }

    [Fact]
    public void DialogueFallsBackToAnotherLanguageThenToANotice()
    {
        Host host = Play.Start("Level_1");
        Play.Find<LanguageManager>().ChangeLanguage(Language.English);
        // The lines are edited in place before the dialogue starts, so the typing shows the
        // changed texts.
        List<Dialogue> lines = Play.Find<DialogueSystem>().dialogueData.talkScript;
        // The first line has no English entry, so the Portuguese text is shown instead.
        lines[0].texts = new List<TranslatedText> { new TranslatedText { language = "pt", text = "Só em português." } };
        // An English entry that exists but is empty shows the notice checked at the end, not
        // another language.
        lines[1].texts = new List<TranslatedText> { new TranslatedText { language = "en", text = "" } };
        Play.Teleport(Play.Player, 6f, 1f);
        TMP_Text talk = Play.Find<TypeTextAnimation>().GetComponent<TMP_Text>();

        host.Press(KeyCode.E);
        host.Run(1f);
        Assert.Equal("Só em português.", talk.text);
        host.Press(KeyCode.Return);
        host.Run(1f);
        Assert.Equal("Tradução não funcionou", talk.text);
    }

    [Fact]
    public void LeavingTheNpcEndsTheDialogue()
    {
        Host host = Play.Start("Level_1");
        Play.Teleport(Play.Player, 6f, 1f);
        host.Press(KeyCode.E);
        Assert.True(Play.Find<DialogueSystem>().isStartedDialogue());

        // Walking away to x 15 closes the dialogue and hides the prompt without any key.
        Play.Teleport(Play.Player, 15f, 1f);
        host.Run();
        Assert.False(Play.Find<DialogueSystem>().isStartedDialogue());
        Assert.False(Play.Get<TMP_Text>(Play.Find<NPC_Dialogue>(), "tmpText").enabled);

        Play.Teleport(Play.Player, 6f, 1f);
        host.Run(1f);
        TMP_Text talk = Play.Find<TypeTextAnimation>().GetComponent<TMP_Text>();
        // Coming back does not reopen the dialogue; only E does, and it starts again from the
        // first line.
        Assert.Equal("", talk.text);
        Assert.False(Play.Find<DialogueSystem>().isStartedDialogue());
        host.Press(KeyCode.E);
        Assert.StartsWith("A ", talk.text);
        host.Run(1f);
        Assert.Equal("A floresta está doente.", talk.text);
    }

    [Fact]
    public void PlayerRunsJumpsAndSlidesClimbsAndJumpsOffWalls()
    {
        Host host = Play.Start("Level_1");
        GameObject player = Play.Player;
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        host.Hold(KeyCode.RightArrow);
        host.Run(0.5f);
        host.Release(KeyCode.RightArrow);
        // Half a second of running right from the start x of 1 ends between 4 and 4.5.
        Assert.InRange(player.transform.position.x, 4f, 4.5f);
        Assert.Equal(1f, player.GetComponent<Animator>().GetFloat("SpeedX"));

        host.Hold(KeyCode.Space);
        host.Run(0.3f);
        Assert.True(player.transform.position.y > 2.5f);
        host.Release(KeyCode.Space);
        host.Run(1f);
        // Letting go of Space after the jump, the player lands back at y 1 within a second.
        Assert.Equal(1f, player.transform.position.y, 2);

        host.Hold(KeyCode.LeftArrow);
        host.Run(1f);
        // A second of holding left stops at 0, against the wall that the next jump slides down.
        Assert.Equal(0f, player.transform.position.x, 2);
        host.Press(KeyCode.Space);
        host.Run(0.6f);
        Assert.True(player.GetComponent<Animator>().GetBool("OnWall"));
        // The wall slide holds the fall to about -0.15, checked to one decimal.
        Assert.Equal(-0.15f, body.velocity.y, 1);
        host.Hold(KeyCode.UpArrow);
        host.Run();
        // Holding up on the wall climbs at 5.2.
        Assert.Equal(5.2f, body.velocity.y, 2);
        host.Release(KeyCode.UpArrow);
        host.Run(0.2f);

        // Left is still held, yet the wall jump carries the player right, away from the wall, and
        // turns it to face right.
        host.Press(KeyCode.Space);
        host.Run(0.2f);
        Assert.True(player.transform.position.x > 1f);
        Assert.True(player.transform.localScale.x > 0f);
    }

    /// <summary>
    /// Holds jump for jumpFrames steps, then lets go, and returns the highest y over 60 steps in
    /// all, so a long and a short jump are measured over the same span.
    /// </summary>
    private static float Apex(Host host, int jumpFrames)
    {
        host.Hold(KeyCode.Space);
        float held = Play.MaxOver(host, jumpFrames, () => Play.Player.transform.position.y);
        host.Release(KeyCode.Space);
        return Mathf.Max(held, Play.MaxOver(host, 60 - jumpFrames, () => Play.Player.transform.position.y));
    }

    [Fact]
    public void AReleasedJumpIsShorterAndFallsAreHeavier()
    {
        Host host = Play.Start("Level_1");
        float full = Apex(host, 30), hop = Apex(host, 1);
        // Jump held for one step peaks more than a unit below jump held for 30.
        Assert.True(hop < full - 1f);

        Play.Teleport(Play.Player, 1f, 8f);
        // Ten steps of the fixed 0.02 s make the 0.2 s used in the figure below.
        host.Run(10);
        // Gravity alone gives 4 x 9.81 x 0.2 s; BetterJumping adds 1.5 x 9.81 x 0.2 s.
        Assert.Equal(-5.5f * 9.81f * 0.2f, Play.Player.GetComponent<Rigidbody2D>().velocity.y, 0);
    }

    [Fact]
    public void CoyoteTimeAndTheJumpBufferForgiveEarlyAndLatePresses()
    {
        Host host = Play.Start("Level_1");
        Rigidbody2D body = Play.Player.GetComponent<Rigidbody2D>();
        // The first collider on the ground layer is the floor under the player; turning it off
        // makes the player fall without having jumped.
        GameObject floor = Object.FindObjectsOfType<BoxCollider2D>().First(c => c.gameObject.layer == Program.GroundLayer).gameObject;
        floor.SetActive(false);
        host.Run(0.1f);
        // 0.1 s after losing the floor the press still jumps.
        host.Press(KeyCode.Space);
        Assert.True(body.velocity.y > 0f);

        host.Run(0.4f);
        // Half a second off the ground is past that grace, so the press leaves the player falling.
        host.Press(KeyCode.Space);
        Assert.True(body.velocity.y < 0f);

        floor.SetActive(true);
        Play.Teleport(Play.Player, 1f, 6f);
        while (Play.Player.transform.position.y > 2f) host.Run();
        host.Hold(KeyCode.Space);
        host.Run(0.2f);
        Assert.True(Play.Player.transform.position.y > 2f && body.velocity.y > 0f);
    }

    [Fact]
    public void ShiftDashesWithGhostsTrailAndShakeThenCoolsDown()
    {
        Host host = Play.Start("Level_1");
        GameObject player = Play.Player;
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Dash dash = player.GetComponent<Dash>();
        var noise = Play.Find<Cinemachine.CinemachineVirtualCamera>().GetCinemachineComponent<Cinemachine.CinemachineBasicMultiChannelPerlin>();
        host.Hold(KeyCode.RightArrow, KeyCode.LeftShift);
        host.Run();
        // One step with both keys held starts the dash; the checks below show it running on after
        // they are let go.
        host.Release(KeyCode.RightArrow, KeyCode.LeftShift);

        Assert.Equal(0f, body.gravityScale);
        Assert.True(body.velocity.x > 20f);
        Assert.True(player.GetComponent<TrailRenderer>().emitting && player.GetComponent<Animator>().GetBool("IsDash"));
        Assert.False(player.GetComponent<BetterJumping>().enabled);
        Assert.Equal(2f, noise.m_AmplitudeGain);
        host.Run(0.2f);
        // Ghost sprites appear along the dash while it runs.
        Assert.Contains(Object.FindObjectsOfType<SpriteRenderer>(), r => r.name == "Ghost");

        host.Run(0.2f);
        Assert.True(player.transform.position.x > 3f);
        // Gravity is back at 4 after being 0 during the dash, and the trail, camera shake and
        // BetterJumping return to their normal state.
        Assert.Equal(4f, body.gravityScale);
        Assert.False(player.GetComponent<TrailRenderer>().emitting);
        Assert.True(player.GetComponent<BetterJumping>().enabled);
        Assert.Equal(0f, noise.m_AmplitudeGain);
        Assert.False(dash.IsCanDash());
        host.Press(KeyCode.LeftShift);
        // A Shift press during the cooldown starts no dash, as gravity stays at 4 instead of
        // dropping to 0.
        Assert.Equal(4f, body.gravityScale);
        host.Run(1f);
        Assert.True(dash.IsCanDash());
    }

    [Fact]
    public void ArrowsAndTheAxeHurtEnemiesWithDamageNumbers()
    {
        Host host = Play.Start("Level_1");
        GameObject player = Play.Player;
        Tatu tatu = Play.Find<Tatu>();
        Animator animator = player.GetComponent<Animator>();
        Play.Teleport(player, tatu.transform.position.x - 3f, 1f);
        // 0.6 s lets the player land next to the tatu before attacking.
        host.Run(0.6f);

        host.Press(KeyCode.P);
        Assert.True(animator.GetBool("IsAttackingRanged"));
        // SendMessage calls Shoot on the player's scripts at once, without waiting for the
        // animation; the arrow leaves at 15 to the right.
        player.SendMessage("Shoot");
        Assert.Equal(15f, GameObject.FindWithTag("PlayerProjectile").GetComponent<Rigidbody2D>().velocity.x);
        host.Press(KeyCode.P);
        Assert.False(animator.GetBool("IsAttackingRanged"));
        host.Run(0.3f);
        // The arrow took one point, as the damage number -1 shows, so the tatu started at 4 and is
        // left at 3; the arrow is gone after the hit.
        Assert.Equal(3f, Play.Get<float>(tatu, "health"));
        Assert.Null(GameObject.FindWithTag("PlayerProjectile"));
        Assert.Equal("-1", Play.Find<NumberTextDamage>().tmpText.text);
        // The player loses nothing here because this tatu counts as transformed; the next test
        // turns that off.
        Assert.Equal(3f, Health);

        host.Press(KeyCode.O);
        Assert.True(animator.GetBool("IsAttackingMelee"));
        Play.Teleport(player, tatu.transform.position.x - 1.2f, 1f);
        // Child 2 of the player is switched on by hand; one step later the tatu is gone, so that
        // child carries the melee hit.
        player.transform.GetChild(2).gameObject.SetActive(true);
        host.Run();
        Assert.True(tatu == null);
        player.SendMessage("EndAnimationAttackMelee");
        Assert.False(animator.GetBool("IsAttackingMelee"));
    }

    [Fact]
    public void HittingAnAnimalThatIsNotTransformedCostsOneHealth()
    {
        Host host = Play.Start("Level_1");
        Tatu tatu = Play.Find<Tatu>().Set("transformed", false);
        Play.Teleport(Play.Player, tatu.transform.position.x - 3f, 1f);
        host.Run(0.6f);
        Play.Player.SendMessage("Shoot");
        host.Run(0.3f);

        // The arrow still takes the tatu from 4 to 3 as above, but this time the player also drops
        // from 3 to 2.
        Assert.Equal(3f, Play.Get<float>(tatu, "health"));
        Assert.Equal(2f, Health);
    }

    [Fact]
    public void EnemyContactHurtsKnocksBackFlashesAndBlinks()
    {
        Host host = Play.Start("Level_1");
        GameObject player = Play.Player;
        PlayerHealth health = player.GetComponent<PlayerHealth>();
        Play.Teleport(player, Play.Find<Tatu>().transform.position.x - 0.9f, 1f);
        host.Run();
        // Two steps let the touch land and the damage reaction set in.
        host.Run();

        Assert.Equal(2f, Health);
        Assert.True(health.isInvulnerable);
        Assert.True(player.GetComponent<Animator>().GetBool("TakeDamage"));
        // A green channel of 0 shows the sprite tinted for the hit.
        Assert.Equal(0f, player.GetComponent<SpriteRenderer>().color.g);
        // The knockback pushes left, away from the tatu to the right, at about -8.
        Assert.Equal(-8f, player.GetComponent<Rigidbody2D>().velocity.x, 1);
        PlayerHealthUI ui = Play.Find<PlayerHealthUI>();
        // The first three children of the health bar are the hearts; at 2 of 3 health only the
        // first two show the full sprite.
        IEnumerable<bool> full = Enumerable.Range(0, 3).Select(i => ui.transform.GetChild(i).GetComponent<Image>().sprite == Play.Get<Sprite>(ui, "full"));
        Assert.Equal(new[] { true, true, false }, full);

        host.Run(2.8f);
        Assert.False(health.isInvulnerable);
        // About 2.8 s later invulnerability ends and the sprite is left visible after blinking.
        Assert.True(player.GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void HealingIsCappedAtMax()
    {
        Host host = Play.Start("Level_1");
        PlayerHealth health = Play.Player.GetComponent<PlayerHealth>();
        health.OnHit(2f);
        health.OnRecoveredHealth(5f);
        // A hit of 2 leaves 1, and healing 5 would reach 6, but health stops at the maximum of 3.
        Assert.Equal(3f, Health);
    }

    [Fact]
    public void AtZeroHealthThePlayerHopsAndTheLevelReloads()
    {
        Host host = Play.Start("Level_1");
        GameObject player = Play.Player;
        Play.Teleport(player, 10f, 1f);
        host.Run();
        player.GetComponent<PlayerHealth>().OnHit(3f);

        Assert.True(player.GetComponent<PlayerHealth>().IsDead());
        Assert.True(player.GetComponent<Animator>().GetBool("Death"));
        // On death the player hops upward at more than 10.
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.y > 10f);
        host.Run(2.4f);
        Assert.True(player != null);
        host.Run(0.2f);
        // The reload comes between 2.4 and 2.6 s after death; the old player is destroyed with the
        // scene and the new one stands at the start x of 1.
        Assert.True(player == null);
        Assert.Equal(1f, Play.Player.transform.position.x);
    }

    [Fact]
    public void CoinsCountOnTheHudAndTheExitOpensOnlyWithAllOfThem()
    {
        Host host = Play.Start("Level_1");
        TMP_Text coins = Play.Find<MoneyUI>().coinText;
        // The level holds two coins; the one at x 4 is picked up by walking onto it.
        Assert.Equal("0 / 2", coins.text);
        Play.Teleport(Play.Player, 4f, 1f);
        host.Run();
        Assert.Equal("1 / 2", coins.text);

        Play.Teleport(Play.Player, 33f, 1f);
        // With one coin of two, E at the exit only shows the collect-all text, in Portuguese by
        // default, and the scene stays.
        host.Press(KeyCode.E);
        TMP_Text exitText = Play.Get<TMP_Text>(Play.Find<EndLevel>(), "tmpText");
        Assert.True(exitText.enabled);
        Assert.Equal(Translations.texts["collect_all_guaranas"]["pt"], exitText.text);
        Assert.Equal("Level_1", host.Scene);

        Play.Teleport(Play.Player, 35.5f, 1f);
        host.Run();
        Assert.Equal("2 / 2", coins.text);
        // With both coins the same text switches to the interact instruction, and E now loads End.
        Assert.Equal(Translations.texts["interact_instruction"]["pt"], exitText.text);
        host.Press(KeyCode.E);
        Assert.Equal("End", host.Scene);
    }

    [Fact]
    public void RRestartsTheLevelAndMReturnsToTheMenu()
    {
        Host host = Play.Start("Level_1");
        host.Hold(KeyCode.RightArrow);
        host.Run(0.5f);
        host.Release(KeyCode.RightArrow);
        host.Press(KeyCode.R);
        Assert.Equal("Level_1", host.Scene);
        // The run right had moved the player on; after R it is back near the start x of 1, so the
        // level was built again.
        Assert.Equal(1f, Play.Player.transform.position.x, 1);

        host.Press(KeyCode.M);
        Assert.Equal("Menu", host.Scene);
    }
}
