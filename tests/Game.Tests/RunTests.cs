/*
 * Drives the game headlessly through Scene.start, scene commands and EngineLoop steps, then checks
 * the runner, its power effects, the camera, the glow pulse and the torpedo warning. The run tests
 * read state straight off the RunScene and its Runner after each command or step, so the
 * expectations rest on the order of commands and the frame lengths. The EffectOn tests build
 * powers through the power helper and call handleEvent with a state and three position flags. They
 * check either its return value or the runner's magnet.
 */
using UnityEngine;
using Xunit;
using E = TrainerBasic.Effect;
using S = TrainerBasic.State;

// Each test's scene ends and the globals come back in Dispose, which xunit calls after each test.
public class RunTests : System.IDisposable
{
    /// <summary>
    /// The first test expects a started run to clear Globals.doPlatforms, and the second turns on
    /// Globals.isAssessment, so later tests would start from those values without these resets.
    /// </summary>
    public void Dispose()
    {
        EngineLoop.Quit();
        Globals.trainer = null;
        Globals.isAssessment = false;
        Globals.doPlatforms = true;
    }

    /// <summary>
    /// Builds a bare EffectOn on its own GameObject from the given effect, apply states and remove
    /// states, then calls init. Tests that only read handleEvent's return value pass a null runner.
    /// </summary>
    static EffectOn power(Runner r, E e, S[] active, params S[] remove)
    {
        EffectOn p = new GameObject("power").AddComponent<EffectOn>();
        p.effect = e;
        p.activeStates = active;
        p.removeStates = remove;
        p.init(r);
        return p;
    }

    [Fact]
    public void runnerStartsWithTrainerPowersMagnetsInJumpsAndScoresGems()
    {
        RunScene scene = (RunScene)Scene.start("run", "gravity=40");
        scene.play(0.2);
        Runner r = scene.runner;
        Assert.Equal(2, r.skillCoef);
        Assert.InRange(r.runSpeed, 6.4f, 6.6f);
        Assert.Equal(4f, r.jumpHeight);
        Assert.False(Globals.doPlatforms);
        Assert.True(r.shoeGiveGems && r.switchedHurt && !r.knockDownSlows);

        // Two steps are enough for the jump to trigger the magnet power. While the magnet holds,
        // distanceScore is 1.5 instead of the 1 seen after landing.
        scene.command("jump");
        scene.step();
        scene.step();
        Assert.True(r.hasMagnet);
        Assert.Equal(1.5f, r.distanceScore);
        scene.command("gem");
        Assert.Equal(1, r.gems);
        // Capped at 300 frames, so a runner that never comes down fails the next asserts instead
        // of hanging.
        for (int i = 0; i < 300 && r.isUp; i++)
        {
            scene.step();
        }
        Assert.False(r.hasMagnet);
        Assert.Equal(1f, r.distanceScore);
        // Without the magnet a gem adds 10 to score and leaves the gem count at 1, unlike the gem
        // taken in the air.
        float before = r.score;
        scene.command("gem");
        Assert.Equal(before + 10f, r.score);
        Assert.Equal(1, r.gems);
    }

    [Fact]
    public void assessmentTrainerStopsJumpingAndSpeedGrowth()
    {
        RunScene scene = (RunScene)Scene.start("run", "assessment");
        scene.play(0.1);
        float speed = scene.runner.runSpeed;
        scene.command("jump");
        scene.play(0.3);
        Assert.Equal(0f, scene.runner.transform.position.y);
        Assert.Equal(speed, scene.runner.runSpeed);
        Assert.True(Globals.isAssessment);
    }

    [Fact]
    public void onGemAndAfterAttackApplyByConfiguredPositions()
    {
        // onGem: only when a configured position matches, never with none configured.
        EffectOn p = power(null, E.none, new S[] { S.onGem });
        Assert.False(p.handleEvent(S.onGem, false, false, false) || p.handleEvent(S.onGem, false, true, false));
        p = power(null, E.none, new S[] { S.onGem, S.onJump });
        Assert.True(p.handleEvent(S.onGem, false, true, false));
        Assert.False(p.handleEvent(S.onGem, false, false, true) || p.handleEvent(S.onGem, false, false, false));
        p = power(null, E.none, new S[] { S.onGem, S.notOnGround });
        Assert.True(p.handleEvent(S.onGem, true, false, false));
        Assert.False(p.handleEvent(S.onGem, false, false, false));
        p = power(null, E.none, new S[] { S.onGem, S.onGround });
        Assert.True(p.handleEvent(S.onGem, false, false, false));
        Assert.False(p.handleEvent(S.onGem, false, false, true));

        // afterAttack: with none, some or all five positions configured, it applies everywhere.
        S[][] configs = {
            new S[] { S.afterAttack },
            new S[] { S.afterAttack, S.onFall },
            new S[] { S.afterAttack, S.onJump, S.onDoubleJump, S.onFall, S.notOnGround, S.onGround } };
        foreach (S[] active in configs)
        {
            p = power(null, E.none, active);
            Assert.True(p.handleEvent(S.afterAttack, false, false, false) && p.handleEvent(S.afterAttack, true, false, false)
                && p.handleEvent(S.afterAttack, false, true, false) && p.handleEvent(S.afterAttack, false, false, true));
        }
    }

    [Fact]
    public void onUpdateAppliesAndRemovesByPositionRemovingLast()
    {
        Runner r = new GameObject("Player").AddComponent<Runner>();
        EffectOn magnet = power(r, E.magnet, new S[] { S.onUpdate, S.onJump }, S.onGround);
        // handleEvent returns false for onUpdate even when it applies the effect, so the test
        // reads hasMagnet instead.
        Assert.False(magnet.handleEvent(S.onUpdate, false, true, false));
        Assert.True(r.hasMagnet);
        // With the third flag set, neither onJump nor the onGround remove state matches, so the
        // magnet stays on. With all flags false, onGround matches and the magnet goes.
        magnet.handleEvent(S.onUpdate, false, false, true);
        Assert.True(r.hasMagnet);
        magnet.handleEvent(S.onUpdate, false, false, false);
        Assert.False(r.hasMagnet);

        // With the third flag set, the onFall remove state must leave the magnet off even though
        // notOnGround is among the apply states.
        power(r, E.magnet, new S[] { S.onUpdate, S.notOnGround }, S.onFall).handleEvent(S.onUpdate, false, false, true);
        Assert.False(r.hasMagnet);
    }

    [Fact]
    public void mainStateIsTheFirstConfiguredInOrder()
    {
        S[] order = { S.atStart, S.onGem, S.afterAttack, S.onHurt, S.afterSuper, S.onUpdate };
        Runner r = new GameObject("Player").AddComponent<Runner>();
        // The loop runs up to order.Length inclusive, and at that value active holds only
        // onGround. For first = 2, active is afterAttack, onHurt, afterSuper, onUpdate and
        // onGround, and only afterAttack may turn the magnet on.
        for (int first = 0; first <= order.Length; first++)
        {
            // This state and every later one, with onGround so that onGem and onUpdate apply.
            S[] active = new S[order.Length - first + 1];
            System.Array.Copy(order, first, active, 0, order.Length - first);
            active[active.Length - 1] = S.onGround;
            EffectOn p = power(r, E.magnet, active);
            // With no state from order configured, atStart still applies the effect.
            S main = first < order.Length ? order[first] : S.atStart;
            foreach (S s in order)
            {
                r.hasMagnet = false;
                p.handleEvent(s, false, false, false);
                Assert.Equal(s == main, r.hasMagnet);
            }
        }
    }

    [Fact]
    public void cameraHoldsStillInsideDeadZoneAndFollowsOutsideIt()
    {
        // The dead zone is horizontal, whatever the camera's height and depth.
        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(0.1f, 1f, 0f);
        Transform cam = new GameObject("Camera").AddComponent<NewBehaviourScript>().transform;
        cam.position = new Vector3(0f, 0f, -10f);
        // With the player 0.1 to the right, one 0.02 s frame leaves the camera x at 0. After the
        // player moves to x 5, the next such frame must bring the camera to 0.15, checked to 4
        // decimals.
        EngineLoop.Step(0.02f);
        Assert.Equal(0f, cam.position.x);
        player.transform.position = new Vector3(5f, 1f, 0f);
        EngineLoop.Step(0.02f);
        Assert.Equal(0.15f, cam.position.x, 4);
    }

    [Fact]
    public void glowGrowsToGrowSizeAndTurnsBackAtEachEnd()
    {
        Transform glow = new GameObject("Glow").AddComponent<Pulse>().transform;
        // The expected scales fit a change of 0.04 per 0.2 s: 1.04, then held at 1.07, down 0.035
        // in 0.175 s, held at 1, then up again.
        float[] steps = { 0.01f, 0.2f, 0.2f, 0.175f, 0.2f, 0.175f };
        float[] scales = { 1f, 1.04f, 1.07f, 1.035f, 1f, 1.035f };
        for (int i = 0; i < steps.Length; i++)
        {
            EngineLoop.Step(steps[i]);
            Assert.Equal(scales[i], glow.localScale.x, 3);
        }
    }

    [Fact]
    public void everyLaunchShowsTheIndicatorAndAPauseStretchesTheWait()
    {
        RunScene scene = (RunScene)Scene.start("run");
        EngineLoop.Step(0.01f);
        for (int launch = 0; launch < 2; launch++)
        {
            scene.command("torpedo");
            Assert.True(scene.indicator.gameObject.activeSelf);
            float height = scene.indicator.transform.position.y;
            // The 2 s spent paused must not count: 1.5 s plus 1 s after resume is only 2.5 s, so
            // the indicator still shows and no torpedo is out yet.
            EngineLoop.Step(1.5f);
            scene.command("pause");
            EngineLoop.Step(2f);
            scene.command("resume");
            EngineLoop.Step(1f);
            Assert.True(scene.indicator.gameObject.activeSelf);
            Assert.False(scene.torpedo.activeSelf);
            // Past 3 s of unpaused time; the wait ends at the frame after.
            EngineLoop.Step(1f);
            EngineLoop.Step(0.1f);
            Assert.False(scene.indicator.gameObject.activeSelf);
            Assert.True(scene.torpedo.activeSelf);
            Assert.Equal(height, scene.torpedo.transform.position.y);
            EngineLoop.Step(0.5f);
            Assert.True(scene.torpedo.transform.position.x < 14f);
            scene.command("hit");
            Assert.False(scene.torpedo.activeSelf);
            Assert.Equal(14f, scene.torpedo.transform.position.x);
        }

        // A reset during the warning ends it: no torpedo comes.
        scene.command("torpedo");
        EngineLoop.Step(1f);
        scene.command("hit");
        EngineLoop.Step(2.5f);
        EngineLoop.Step(0.1f);
        Assert.False(scene.indicator.gameObject.activeSelf || scene.torpedo.activeSelf);
    }
}
