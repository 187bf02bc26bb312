/*
 * Pulses this object's scale between its starting scale and growSize times it, one full
 * grow-and-shrink cycle per duration seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class Pulse : MonoBehaviour
{
	public float growSize;
	public float duration;
	public Transform player;
	public Vector3 minGlowSize;
	public Vector3 maxGlowSize;
	public float startTime;

	public Pulse()
	{
		growSize = 1.07f;
		duration = 0.7f;
	}

	public virtual void Start()
	{
		player = gameObject.transform;
		minGlowSize = transform.localScale;
		maxGlowSize = minGlowSize * growSize;
		startTime = Time.time;
		// Each swing takes half a cycle: 0.7 s gives 0.35 s.
		duration /= 2;
	}

	public virtual void LateUpdate()
	{
		if (player)
		{
			float progress = (Time.time - startTime) / duration;
			// Lerp clamps progress, so scale never overshoots.
			transform.localScale = Vector3.Lerp(minGlowSize, maxGlowSize, progress);
			// Ending a swing restarts the timer and swaps the endpoints, reversing direction.
			if (!(progress < 1f))
			{
				startTime = Time.time;
				Vector3 vector = maxGlowSize;
				maxGlowSize = minGlowSize;
				minGlowSize = vector;
			}
		}
	}

	public virtual void Main()
	{
	}
}
