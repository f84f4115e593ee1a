using UnityEngine;

/// <summary>
/// Attaching this script to a 3D object will make it tilt left or right based on the steering.
/// </summary>

[AddComponentMenu("Exploration/Ship Tilt")]
public class BoatRotation : MonoBehaviour
{
	public BoatManager control;

	public float degrees = 12f;

	Transform mTrans;

	void Start () { mTrans = transform; }

	void Update ()
	{
		if (control != null)
		{
			// This overwrites the local rotation every frame: a steering value of 1 gives a 12°
			// roll with the default degrees.
			mTrans.localRotation = Quaternion.Euler(0f, 0f, control.steering * degrees);
		}
	}
}
