/*
 * On setup, sets the runner's switchedHurt flag; the base state setup is not run.
 */
using UnityEngine;

public class SwitchDmg : EffectOn {

	public override void setUpTests()
	{
		player.switchedHurt = true;
	}
}
