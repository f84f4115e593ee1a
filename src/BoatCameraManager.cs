using UnityEngine;

/// <summary>
/// Attach this script to the camera to place it behind its parent at a distance and angle that depend on the boat's speed.
/// </summary>

[AddComponentMenu("Exploration/Ship Camera")]
public class BoatCameraManager : MonoBehaviour
{
	public BoatManager control;
	public AnimationCurve distance;
	public AnimationCurve angle;
	
	Transform mTrans;

	void Start (){
		mTrans = transform;
	}

	void Update ()
	{
		if (control != null)
		{
			float inp = control.speed;
			Quaternion rot = Quaternion.Euler(angle.Evaluate(inp), 0f, 0f);
			// Placing the camera along the pitched back vector keeps it aimed at the parent's
			// origin; both curves are keyed by speed.
			mTrans.localPosition = (rot * Vector3.back) * distance.Evaluate(inp);
			mTrans.localRotation = rot;
		}
	}
}
