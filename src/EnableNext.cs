/*
 * Activates scene objects one per call in Targets order, all at once, or only their minimap
 * markers. EnableComplete switches ActivePlayer from the slot given by index to the slot held in
 * nextIndex.
 */
using UnityEngine;

public class EnableNext : MonoBehaviour {

	public GameObject[] Targets;
	public bool insideParking;
	public GameObject rampObject;
	/// <summary>
	/// Position of the next target EnableObject activates; it starts at 0, so EnableObject may be
	/// called at most Targets.Length times.
	/// </summary>
	int counter;
	public int nextIndex;

	public ActivePlayer activeScript;

	void Update () {

	}

	public void EnableObject () {
		Targets [counter].SetActive (true);
		counter++;
	}

	public void EnableAll () {
		foreach (GameObject target in Targets) {
			target.SetActive (true);
		}

		if (insideParking && rampObject) {
			rampObject.GetComponent<Animator> ().SetBool ("isOpen", false);
		}

	}

	public void EnableMapOnly () {
		foreach (GameObject target in Targets) {
			// Each target needs a bl_MiniMapItem component, or this line throws.
			target.GetComponent<bl_MiniMapItem> ().enabled = true;
		}
	}

	public void EnableComplete(int index)
	{
		// The old slot is switched off first, so when index equals nextIndex that slot ends
		// enabled.
		DisableComplete(index);

		switch (nextIndex) {
		case 0:
			activeScript.ChangeDog1 (true);
			break;
		case 1:
			activeScript.ChangeDog2 (true);
			break;
		case 2:
			activeScript.ChangeTruck (true);
			break;
		case 3:
			activeScript.ChangePlane (true);
			break;
		// Indices 2 and 4 both enable the truck.
		case 4:
			activeScript.ChangeTruck (true);
			break;
		case 5:
			activeScript.ChangeRobot (true);
			break;
		case 6:
			activeScript.ChangeRobot2 (true);
			break;
		default:
			break;
		}
	}

	public void DisableComplete(int index)
	{
		switch (index) {
		case 0:
			activeScript.ChangeDog1 (false);
			break;
		case 1:
			activeScript.ChangeDog2 (false);
			break;
		case 2:
			break;
		case 3:
			break;
		case 4:
			activeScript.ChangeTruck (false);
			break;
		case 5:
			activeScript.ChangeRobot (false);
			break;
		case 6:
			activeScript.ChangeRobot2 (false);
			break;
		default:
			break;
		}
	}
}
