/*
 * A base component holding a text description, which TrainerData joins into its power lists.
 */
using UnityEngine;

public class TrainerEffect : MonoBehaviour {
    public string description;
}
