/*
 * Holds the trainer and planet lists, and on Start numbers the planets' mission IDs from 1 in
 * array order.
 */
using UnityEngine;

public class TrainerHandler : MonoBehaviour {

    public TrainerData[] trainers;
    public TrainerData[] planets;

    void Start()
    {
        for (int i = 0; i < planets.Length; i++)
        {
            planets[i].missionID =  i+1;
        }
    }
}
