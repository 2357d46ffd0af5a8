/*
 * Loads scene index 1 on the first frame any key is pressed.
 */
using UnityEngine;

public class Anykey : MonoBehaviour {

	private void Update () {
		if(Input.anyKeyDown) {
			Application.LoadLevel(1);
		}
	}
}
