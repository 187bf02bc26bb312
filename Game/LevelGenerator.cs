using UnityEngine;

/// <summary>
/// Builds the runner level. Only its type is used here.
/// </summary>
public class LevelGenerator : MonoBehaviour {

}
