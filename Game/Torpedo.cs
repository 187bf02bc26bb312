/*
 * Runs one torpedo. Launch plays the sound and starts a coroutine that shows a warning indicator
 * at a random height and waits three unpaused seconds. It then places the torpedo at that height
 * and lets Update move it left at 40% of the launch speed. Pause and Resume stop and restart both
 * the wait and the motion. ResetThis and TargetHit return the torpedo to its start position and
 * hide it, and TargetHit also hands it back to TorpedoMain through ResetTorpedo.
 */
using UnityEngine;
using System.Collections;

public class Torpedo : MonoBehaviour
{
	public TorpedoMain parent;
	public GameObject indicator;
	public GameObject torpedo;
	public ParticleSystem explosion;

	private Vector3 originalPos = new Vector3();
	private bool canMove = false;
	private bool paused = false;
	private float originalSpeed;
	private float speed;

	void Start()
	{
		// The start position is captured once here and reused by every reset.
		originalPos = torpedo.transform.position;
		torpedo.SetActive(false);
	}

	void Update()
	{
		if (canMove && !paused)
		{
			torpedo.transform.position -= Vector3.right * speed * Time.deltaTime;
		}
	}

	IEnumerator PlaceIndicator()
	{
		// Random.Range gives 0 to 2, so the height falls between 0.6 and 2.6.
		float yPos = UnityEngine.Random.Range(0.0f, 2.0f) + 0.6f;
		indicator.transform.position = new Vector3(indicator.transform.position.x, yPos, 0f);
		indicator.SetActive(true);

		double waited = 0;
		while (waited <= 3.0)
		{
			// Only unpaused frames count toward the three-second wait.
			if (!paused) waited += Time.deltaTime;
			yield return 0;
		}

		// Remove indicator
		indicator.SetActive(false);
		indicator.transform.position = new Vector3(indicator.transform.position.x, 0f, 0f);

		// Activate torpedo
		Vector3 pos = torpedo.transform.position;
		pos.y = yPos;
		torpedo.transform.position = pos;
		// A launch at speed 10 moves the torpedo 4 units per second.
		speed = originalSpeed * 0.4f;
		torpedo.SetActive(true);

		// Allow torpedo to move
		canMove = true;
	}

	public void Launch(float s)
	{
		audio.Play();
		originalSpeed = s;
		StartCoroutine(PlaceIndicator());
	}

	public void ResetThis()
	{
		// Stops a pending PlaceIndicator so that a torpedo reset during its warning is not
		// activated afterwards.
		StopAllCoroutines();
		canMove = false;
		paused = false;
		torpedo.transform.position = originalPos;
		torpedo.SetActive(false);
		indicator.SetActive(false);
		indicator.transform.position = new Vector3(indicator.transform.position.x, 0f, 0f);
	}

	public void TargetHit(bool playExplosion)
	{
		if (playExplosion) explosion.Play();
		canMove = false;
		paused = false;
		torpedo.transform.position = originalPos;
		torpedo.SetActive(false);
		parent.ResetTorpedo(this);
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
