/*
 * Jitters this object's position and rotation around the pose saved by DoShake, then snaps it
 * back. DoShake sets intensity 0.2 and decay 0.01. Update subtracts the decay each frame, so the
 * shake lasts about 20 frames and then restores the saved pose.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour {
	
	public bool Shaking;
	public float ShakeDecay;
	public float ShakeIntensity;
	
	private Vector3 OriginalPos;
	private Quaternion OriginalRot;

	private static ShakeCamera _instance = null;

	/// <summary>
	/// The first ShakeCamera found is cached, and the scene search repeats while none exists.
	/// </summary>
	public static ShakeCamera GetInstance {get{ 
		if (_instance == null) {
			_instance = FindObjectOfType (typeof(ShakeCamera)) as ShakeCamera;
		}
		return _instance; }}

	// Use this for initialization
	void Start () 
	{
		
		Shaking = false; //set this to true when the camera should shake
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (ShakeIntensity > 0)
		{
			transform.position = OriginalPos + Random.insideUnitSphere * ShakeIntensity;
			// Only the x and z components get jitter, of up to 1% of the intensity, because the y
			// and w terms are scaled by zero.
			transform.rotation = new Quaternion(OriginalRot.x + Random.Range(-ShakeIntensity,ShakeIntensity) * .01f, 
			                                    OriginalRot.y + Random.Range(-ShakeIntensity,ShakeIntensity) * .00f, 
			                                    OriginalRot.z + Random.Range(-ShakeIntensity,ShakeIntensity) * .01f, 
			                                    OriginalRot.w + Random.Range(-ShakeIntensity,ShakeIntensity) * .00f);			
			ShakeIntensity -= ShakeDecay;
		}
        else if (Shaking)
        {
			// Clearing Shaking makes the pose restore run only once after the intensity runs out.
			Shaking = false;
			transform.position = OriginalPos;
			transform.rotation = OriginalRot;

		}
	}
	
	void OnGUI() 
	{
		if (GUI.Button (new Rect (10, 200, 50, 30), "Shake")) 
		{
			DoShake();
		}
	}
	
	public void DoShake() 
	{
		OriginalPos = transform.position;
		OriginalRot = transform.rotation;
		
		ShakeIntensity = 0.2f;
		ShakeDecay = 0.01f;
		Shaking = true;
	}
}
