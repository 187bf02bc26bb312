/*
 * On setup, turns on the runner's shoeGiveGems flag; the base state setup is not run.
 */
using UnityEngine;

public class ShoesGiveGems : EffectOn {

    public override void setUpTests()
    {
        player.shoeGiveGems = true;
    }
}
