// Scene "run": the runner with a trainer's powers, the following camera, the pulsing glow and one
// torpedo lane. The word "assessment" adds an AssessmentTrainer to the trainer's powers.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the runner scene from code: a Runner on a Player sprite, a trainer whose powers are
/// separate components, each with its effect and the states that apply and remove it, a camera, a
/// glow and one torpedo lane. The trainer goes into Globals.trainer during build, so Runner.Start
/// finds it on the first frame and applies the atStart powers. Commands press Jump, drive the
/// torpedo lane, or apply the trainer's powers for a game event. frame prints the state of the
/// runner and the lane every half second.
/// </summary>
public class RunScene : Scene
{
    public class Settings
    {
        /// <summary>
        /// These values are copied into the Runner in build, before its Start, so runSpeed=8 on the
        /// command line makes it start faster.
        /// </summary>
        public float runSpeed = 5f;
        public float gravity = 20f;
    }

    public Settings set = new Settings();
    public Runner runner;
    public TrainerData trainer;
    public Transform cam;
    public Transform glow;
    public Torpedo lane;
    public TorpedoIndicator indicator;
    public GameObject torpedo;
    List<TrainerBasic> powers = new List<TrainerBasic>();
    float nextPrint;

    public override object settings()
    {
        return set;
    }

    public override void build(string[] words)
    {
        GameObject player = sprite("Player");
        runner = player.AddComponent<Runner>();
        runner.runSpeed = set.runSpeed;
        runner.gravity = set.gravity;

        // none gives a power no states that apply or remove it; each of the four Effect.none
        // powers gets it for both.
        TrainerBasic.State[] none = new TrainerBasic.State[0];
        Difficulty difficulty = power<Difficulty>(TrainerBasic.Effect.skilllevel, states(TrainerBasic.State.atStart), none);
        difficulty.skill = 2;
        difficulty.initialboost = 2f;
        power<EffectOn>(TrainerBasic.Effect.shield, states(TrainerBasic.State.onHurt), none);
        power<EffectOn>(TrainerBasic.Effect.magnet, states(TrainerBasic.State.onUpdate, TrainerBasic.State.onJump), states(TrainerBasic.State.onGround));
        // onGem applies only at a configured position, so the points come on the ground and off it.
        power<PointsIncrease>(TrainerBasic.Effect.points, states(TrainerBasic.State.onGem, TrainerBasic.State.onGround, TrainerBasic.State.notOnGround), none).pointsBoost = 10;
        power<EffectOn>(TrainerBasic.Effect.gem, states(TrainerBasic.State.onGem, TrainerBasic.State.onJump), none);
        power<ChangeSpeed>(TrainerBasic.Effect.increasespeed, states(TrainerBasic.State.afterAttack), none).speedIncreaseX = 1f;
        power<Multiplyer>(TrainerBasic.Effect.multiplyer, states(TrainerBasic.State.afterSuper), none).multiplyer = 2f;
        power<DistanceScoreChange>(TrainerBasic.Effect.points, states(TrainerBasic.State.onUpdate, TrainerBasic.State.notOnGround), states(TrainerBasic.State.onGround)).distanceScoreIncrease = 0.5f;
        power<IcyGround>(TrainerBasic.Effect.none, none, none);
        power<NoPlatforms>(TrainerBasic.Effect.none, none, none);
        power<ShoesGiveGems>(TrainerBasic.Effect.none, none, none);
        power<SwitchDmg>(TrainerBasic.Effect.none, none, none);
        if (has(words, "assessment"))
        {
            power<AssessmentTrainer>(TrainerBasic.Effect.none, none, none);
        }
        // The trainer's powers keep the order in which they were added, with AssessmentTrainer
        // last when present.
        trainer = new GameObject("Trainer").AddComponent<TrainerData>();
        trainer.heroName = "Trainer";
        trainer.powers = powers.ToArray();
        Globals.trainer = trainer;

        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<NewBehaviourScript>();
        cam = camera.transform;

        GameObject g = sprite("Glow");
        g.AddComponent<Pulse>();
        glow = g.transform;

        // The lane is a child of the Torpedoes object, whose TorpedoMain is set as the lane's
        // parent. The indicator starts inactive at x 12 and the torpedo sits at x 14, both under
        // the lane.
        GameObject main = new GameObject("Torpedoes");
        GameObject l = new GameObject("Lane");
        l.transform.parent = main.transform;
        l.AddComponent<AudioSource>();
        lane = l.AddComponent<Torpedo>();
        lane.parent = main.AddComponent<TorpedoMain>();
        GameObject ind = sprite("Indicator");
        ind.transform.parent = l.transform;
        ind.transform.position = new Vector3(12f, 0f, 0f);
        ind.SetActive(false);
        indicator = ind.AddComponent<TorpedoIndicator>();
        torpedo = sprite("Torpedo");
        torpedo.transform.parent = l.transform;
        torpedo.transform.position = new Vector3(14f, 0f, 0f);
        lane.indicator = ind;
        lane.torpedo = torpedo;
        lane.explosion = new GameObject("Explosion").AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// Lets a state list be written inline; with no arguments it gives an empty array.
    /// </summary>
    static TrainerBasic.State[] states(params TrainerBasic.State[] s)
    {
        return s;
    }

    /// <summary>
    /// Each power gets a GameObject of its own, named by its type and described as type plus
    /// effect, such as "EffectOn magnet". It is added to powers, which becomes the trainer's array.
    /// </summary>
    T power<T>(TrainerBasic.Effect effect, TrainerBasic.State[] active, TrainerBasic.State[] remove) where T : TrainerBasic
    {
        T p = new GameObject(typeof(T).Name).AddComponent<T>();
        p.description = typeof(T).Name + " " + effect;
        p.effect = effect;
        p.activeStates = active;
        p.removeStates = remove;
        powers.Add(p);
        return p;
    }

    public override void command(string line)
    {
        if (line == "jump")
        {
            // The press is seen by Runner's next Update, which jumps only when canjump is set and
            // it is not already up.
            Input.Press("Jump");
        }
        else if (line == "torpedo")
        {
            // The torpedo is launched at the runner's current speed, which has grown since the
            // start by gradiualIncrease each second.
            lane.Launch(runner.runSpeed);
        }
        else if (line == "hit")
        {
            lane.TargetHit(true);
        }
        else if (line == "pause")
        {
            lane.Pause();
            indicator.Pause();
        }
        else if (line == "resume")
        {
            lane.Resume();
            indicator.Resume();
        }
        else if (line == "gem" || line == "hurt" || line == "attack" || line == "super")
        {
            // Each event word maps to the state it triggers. super is the last choice, and only
            // these four words get here, so anything reaching it is super.
            TrainerBasic.State s = line == "gem" ? TrainerBasic.State.onGem : line == "hurt" ? TrainerBasic.State.onHurt
                : line == "attack" ? TrainerBasic.State.afterAttack : TrainerBasic.State.afterSuper;
            // isRising and isFalling are the values from the runner's last Update.
            Globals.trainer.applyPowers(s, false, runner.isRising, runner.isFalling);
        }
        else
        {
            Console.WriteLine("lines: jump, gem, hurt, attack, super, torpedo, hit, pause, resume, quit");
        }
    }

    public override void frame()
    {
        // nextPrint starts at 0, so the first frame prints; after that, frames print at most once
        // every half second of game time.
        if (Time.time < nextPrint)
        {
            return;
        }
        nextPrint = Time.time + 0.5f;
        Vector3 p = runner.transform.position;
        Console.WriteLine("x " + p.x.ToString("0.00") + " y " + p.y.ToString("0.00") + " speed " + runner.runSpeed.ToString("0.00")
            + " score " + runner.score.ToString("0.0") + " gems " + runner.gems + " shield " + runner.hasShield + " magnet " + runner.hasMagnet
            + " boost " + runner.isBoosting + " camera " + cam.position.x.ToString("0.00") + " glow " + glow.localScale.x.ToString("0.000")
            + " torpedo " + torpedo.activeSelf + " " + torpedo.transform.position + " indicator " + indicator.gameObject.activeSelf + " " + indicator.transform.position);
    }
}
