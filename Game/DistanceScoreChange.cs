/*
 * Raises the runner's distance score by a fixed amount while a points effect is on, and restores
 * the value read at init when the effect is removed.
 */
using UnityEngine;

public class DistanceScoreChange : EffectOn {

   
    public float distanceScoreIncrease;
    private float defaultDistanceScore;

    public override void init(Runner runner)
    {
        
        defaultDistanceScore = runner.distanceScore;
       
        base.init(runner);
    }

    public override void applyEffect(TrainerBasic.Effect e)
    {
        if (e == TrainerBasic.Effect.points)
        {
            // This assigns rather than adds, so repeated points events never stack: with a default
            // of 5 and an increase of 3 the score stays at 8.
            player.distanceScore = defaultDistanceScore + distanceScoreIncrease;
        }
    }

    public override void removeEffect(TrainerBasic.Effect e)
    {
        if (e == TrainerBasic.Effect.points)
        {
            player.distanceScore = defaultDistanceScore;
        }
    }
}
