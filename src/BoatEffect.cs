/*
 * Rocks this object's local rotation around x and z with two sine waves. Their phase speeds up,
 * and their swing grows, as BoatManager speed rises. Random start offsets of 0 to 5 radians keep
 * separate items out of step.
 */
using UnityEngine;

/// <summary>
/// Bobble the item attached to a ship -- simulating a cheap suspension effect.
/// </summary>

[AddComponentMenu("Exploration/Ship Bobble")]
public class BoatEffect : MonoBehaviour
{
	public BoatManager control;
	
	Transform mTrans;
	Vector3 mOffset;
	Vector2 mTime;

	void Start ()
	{
		mTrans = transform;
		mOffset.x = Random.Range(0f, 5f);
		mOffset.y = Random.Range(0f, 5f);
	}

	void Update ()
	{
		// Speed 2 gives intensity 3, which triples both the wave rate and the tilt.
		float intensity = 1f + (control != null ? control.speed : 0f);
		float delta = Time.deltaTime * intensity;
		mTime.x += delta * 0.7326f;
		mTime.y += delta * 1.2265f;

		Vector3 angle = new Vector3(
			Mathf.Sin(mOffset.x + mTime.x) * 0.075f * intensity,
			0f,
			Mathf.Sin(mOffset.y + mTime.y) * 0.150f * intensity);

		mTrans.localRotation = Quaternion.Euler(angle);
	}
}
