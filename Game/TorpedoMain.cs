using UnityEngine;

/// <summary>
/// Owns the torpedo lanes. A lane whose torpedo hit something is reset here.
/// </summary>
public class TorpedoMain : MonoBehaviour {

    public void ResetTorpedo(Torpedo torpedo)
    {
        torpedo.ResetThis();
    }
}
