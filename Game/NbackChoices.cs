using UnityEngine;

/// <summary>
/// A set of n-back choice icons. fillChildren collects the child objects in order.
/// </summary>
public class NbackChoices : MonoBehaviour {

    public GameObject[] choices;

    public void fillChildren()
    {
        choices = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            choices[i] = transform.GetChild(i).gameObject;
        }
    }
}
