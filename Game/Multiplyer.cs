/*
 * On a multiplyer effect, sets the runner's score multiplier to the configured value, replacing
 * the current value rather than multiplying it.
 */
using UnityEngine;

public class Multiplyer : EffectOn
{
    public float multiplyer;
    public override void applyEffect(TrainerBasic.Effect e)
    {

        if (e == TrainerBasic.Effect.multiplyer)
        {
            Debug.Log("called multiplyer");
            player.multiplyer = multiplyer;
        }
    }


}
