using UnityEngine;

/// <summary>
/// A power of the JUMP game. init keeps the launcher it acts on.
/// </summary>
public class nBackEffect : TrainerEffect {

    protected PlayerLauncher player;

    public virtual void init(PlayerLauncher launcher)
    {
        this.player = launcher;
    }
}
