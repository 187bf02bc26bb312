/*
 * On setup, stops knock-downs from slowing the runner; the base state setup is not run.
 */
using UnityEngine;

public class IcyGround : EffectOn {

    public override void setUpTests()
    {
        player.knockDownSlows = false;
    }
}
