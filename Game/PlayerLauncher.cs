using UnityEngine;

/// <summary>
/// The player of the JUMP game. Only its type is used here.
/// </summary>
public class PlayerLauncher : MonoBehaviour {

}
