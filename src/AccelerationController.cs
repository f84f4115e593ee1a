/*
 * Handles the on-screen accelerator and brake buttons by writing throttle and brake values into
 * the steering wheel, and moves the first-run tutorial forward. The tutorial stage is
 * GameContol.Insatnce.tutorialCount and is saved to PlayerPrefs. Stage 0 advances on the first
 * throttle press, stage 1 when the steering wheel is released, and stage 2 on a brake press. Bonus
 * levels, and scenes without GameContol, skip the tutorial.
 */
using UnityEngine;
using System.Collections;

public class AccelerationController : MonoBehaviour {

    public ControllType controlType;

    public void onButtonDown(){
		if (controlType == ControllType.Accelerator) {
			if (GameManager.GetInstance.isBonusLevel || !GameContol.Insatnce) {
				SteeringWheel.instance.accelerationvalue = 1f;
			} else {
				if (GameContol.Insatnce.tutorialCount == 0) {
					SteeringWheel.instance.accelerationvalue = 1f;
					GameContol.Insatnce.tutorialCount = 1;
					PlayerPrefs.SetInt ("tutorialCount", GameContol.Insatnce.tutorialCount);
					GameContol.Insatnce.TutorialPannal.transform.GetChild (1).gameObject.SetActive (true);
					GameContol.Insatnce.TutorialPannal.transform.GetChild (0).gameObject.SetActive (false);

				} else if (GameContol.Insatnce.tutorialCount == 2) {

					// Stage 2 waits for the brake, so throttle is held at 0.
					SteeringWheel.instance.accelerationvalue = 0f;
				} else if (GameContol.Insatnce.tutorialCount == 3) {

					// Stage 3 allows throttle only when the gear is not FRONT.
					if (GearController.instance.gear == CARCONTROLLERENGINE.GEAR.FRONT) {
						SteeringWheel.instance.accelerationvalue = 0f;
					} else {
						SteeringWheel.instance.accelerationvalue = 1f;
					}

				} else {
					SteeringWheel.instance.accelerationvalue = 1f;
				}
			}
		} else {
			SteeringWheel.instance.breakValue = 1f;
			if (GameContol.Insatnce && GameContol.Insatnce.tutorialCount == 2) {
				GameContol.Insatnce.tutorialCount = 3;
				PlayerPrefs.SetInt ("tutorialCount", GameContol.Insatnce.tutorialCount);
				GameContol.Insatnce.TutorialPannal.transform.GetChild (3).gameObject.SetActive (true);
				GameContol.Insatnce.TutorialPannal.transform.GetChild (2).gameObject.SetActive (false);
			}
		}
	}

	public void onButtonUp(){
		// On bonus levels, throttle drops to 0 on release and the coroutine sets it back to full
		// after 2 s.
		if (GameManager.GetInstance.isBonusLevel) {
			SteeringWheel.instance.accelerationvalue = 0;
			SteeringWheel.instance.breakValue = 0;
			StartCoroutine ("waitforsometime");
		}else{
			SteeringWheel.instance.accelerationvalue = 0;
			SteeringWheel.instance.breakValue = 0;
		}
	}

	IEnumerator waitforsometime(){
		yield return new WaitForSeconds (2);
		SteeringWheel.instance.accelerationvalue = 1;
		SteeringWheel.instance.breakValue = 0;
		StopCoroutine ("waitforsometime");
	}

}

public enum ControllType {
	Accelerator,
	Brake
}
