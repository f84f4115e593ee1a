using UnityEngine;

public class Smoketrail : MonoBehaviour {

	public EllipsoidParticleEmitter[] emmiters;
	private BoatManager shipContreller;
	public float maxEmission = 30;
	// Use this for initialization
	void Start () {
		// Takes the BoatManager on this object or its nearest parent.
		shipContreller = GetComponentInParent<BoatManager>();
	}
	
	// Update is called once per frame
	void Update () {
		foreach (EllipsoidParticleEmitter emmiter in emmiters) {
			emmiter.minEmission = emmiter.maxEmission = maxEmission * shipContreller.speed;
		}
	}
}
