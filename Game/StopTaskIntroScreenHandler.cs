using UnityEngine;

/// <summary>
/// Text display of the stop-task intro screens. Only its type is used here.
/// </summary>
public class StopTaskIntroScreenHandler : MonoBehaviour {

}
