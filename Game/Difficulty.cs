/*
 * On a skilllevel effect, sets the runner's skill and scales the boosts: an initialboost of 10
 * adds 7 to run speed, and a gradiualIncrease of 10 adds 1.
 */
using UnityEngine;

public class Difficulty : EffectOn {

    public int skill;
    public float initialboost;
    public float gradiualIncrease;

    public override void applyEffect(TrainerBasic.Effect e)
    {
        if (e == TrainerBasic.Effect.skilllevel)
        { 
            player.skillCoef = skill;
            player.runSpeed += initialboost * 0.7f ;
            player.gradiualIncrease += gradiualIncrease * 0.1f;
        }
    }


}
