/*
 * On setup, sets the global platform switch from havePlatforms and raises the runner's jump height
 * by jumpHeightIncrease, which defaults to 2.
 */
using UnityEngine;

public class NoPlatforms : EffectOn {

    public bool havePlatforms;
    public float jumpHeightIncrease  = 2f;

    public override void setUpTests()
    {
        Globals.doPlatforms = havePlatforms;
        player.jumpHeight += jumpHeightIncrease;
    }



}
