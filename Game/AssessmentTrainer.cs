/*
 * Sets up an assessment run: its setup switches off jumping, per-run and gradual speed gains and
 * knock-down slowing, and sets Globals.isAssessment, without running the base state setup.
 */
using UnityEngine;

public class AssessmentTrainer : TrainerBasic {
    

    public enum LevelSelect
    {
        cosmos,
        dino,
        robot,
        town,
        assessment

    }

    public LevelSelect levelSelect;

    public override void setUpTests()
    {

        player.correctRunIncrease = 0;
        player.canjump = false;
        player.gradiualIncrease = 0;
        player.knockDownSlows = false;
        Globals.isAssessment = true;
       
    }

    public override void endTests()
    {
        Debug.Log("this is never called");
        Globals.isAssessment = false;
    }


}
