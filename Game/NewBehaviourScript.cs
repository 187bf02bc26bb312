/*
 * Eases this object's x toward the x of the object named "Player" plus offset each physics step,
 * keeping its own y and z, and stays put within deadZone.
 */
using System;
using UnityEngine;

[Serializable]
public class NewBehaviourScript : MonoBehaviour
{
	public float deadZone;
	public float speed;
	public float offset;
	public Transform player;

	public NewBehaviourScript()
	{
		deadZone = 0.15f;
		speed = 1.5f;
	}

	public virtual void Start()
	{
		player = GameObject.Find("Player").transform;
	}

	public virtual void FixedUpdate()
	{
		Vector3 target = transform.position;
		target.x = player.position.x + offset;
		if (Vector3.Distance(target, transform.position) > deadZone)
		{
			// With a 0.02 s step, the factor 1.5 * 0.02 = 0.03 closes 3% of the gap.
			transform.position = Vector3.Lerp(transform.position, target, speed * Time.fixedDeltaTime);
		}
	}

	public virtual void Main()
	{
	}
}
