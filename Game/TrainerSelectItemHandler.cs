/*
 * Logs a message when the coverflow's selected index changes; the flow and the index are not used.
 */
using UnityEngine;

public class TrainerSelectItemHandler : MonoBehaviour
{

    public void OnSelectedIndexChanged(dfCoverflow flow, int value)
    {
        Debug.Log("IndexChanged");
    }
}
