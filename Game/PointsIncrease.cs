/*
 * Each time a points effect arrives, adds pointsBoost to the runner's score through AddScore.
 */
using UnityEngine;

public class PointsIncrease : EffectOn {

    public int pointsBoost;

    public override void applyEffect(TrainerBasic.Effect e)
    {
        if (e == TrainerBasic.Effect.points)
        {
            player.AddScore(pointsBoost);
        }

    }

}
