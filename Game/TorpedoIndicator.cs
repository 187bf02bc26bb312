/*
 * Bobs the object on a sine wave between the height it had when enabled and distance above that
 * height; Pause holds it where it is.
 */
using UnityEngine;

public class TorpedoIndicator : MonoBehaviour
{
	public float speed = 5.0f;
	public float distance = 1.0f;
	private float offset;
	private Vector3 nextPos = new Vector3();
	private float originalPos;
	private bool paused;

	void OnEnable()
	{
		originalPos = transform.position.y;
		paused = false;
	}

	void Update()
	{
		if (!paused)
		{
			// 1 + sin runs from 0 to 2, so the offset runs from 0 to distance; with distance 1 the
			// object peaks 1 unit above its start.
			offset = (1 + Mathf.Sin(Time.time * speed)) * distance / 2;
			nextPos = transform.position;
			nextPos.y = originalPos + offset;
			transform.position = nextPos;
		}
	}

	public void Pause()
	{
		paused = true;
	}

	public void Resume()
	{
		paused = false;
	}
}
