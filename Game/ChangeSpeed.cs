/*
 * Adds speedIncreaseX to the runner's run speed on an increasespeed effect and subtracts it on
 * descreasespeed; any other effect leaves the speed as it is.
 */
using UnityEngine;

public class ChangeSpeed : EffectOn {

    public float speedIncreaseX;

    public override void applyEffect(TrainerBasic.Effect e)
    {
        Debug.Log("event " + e);
        if (e == TrainerBasic.Effect.increasespeed)
        {
            player.runSpeed += speedIncreaseX;
            
        }
        else if (e == TrainerBasic.Effect.descreasespeed)
        {
            player.runSpeed -= speedIncreaseX;
        }
    }


}
