/*
 * Holds a chosen level in its own LevelSelect enum, which adds none and tutorial to the assessment
 * trainer's list.
 */
using UnityEngine;

public class ForceLevel : TrainerBasic  {

    public enum LevelSelect
    {
        cosmos,
        dino,
        robot,
        town,
        assessment,
        none,
        tutorial


    }

    public LevelSelect levelSelect;
}
