/*
 * An empty TrainerBasic subclass that serves as the common base of single-effect powers such as
 * ChangeSpeed and Multiplyer.
 */
using UnityEngine;

public class EffectOn : TrainerBasic {
	
}
