/*
 * Picks this board's texture by selected level: level 5 shows france, level 3 shows england, and
 * any other level keeps its material.
 */
using UnityEngine;

public class BoardChange : MonoBehaviour {

	public Texture england;
	public Texture france;

	void Start () {
		if (GameManager.GetInstance.selectedLevelNo == 5) {
			GetComponent<MeshRenderer> ().material.mainTexture = france;
		} else if (GameManager.GetInstance.selectedLevelNo == 3) {
			GetComponent<MeshRenderer> ().material.mainTexture = england;
		}
	}
}
