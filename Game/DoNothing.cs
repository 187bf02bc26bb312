/*
 * A trainer power with no behaviour of its own; it acts only through the inherited TrainerBasic
 * members.
 */
using UnityEngine;

public class DoNothing : TrainerBasic {

   
}
