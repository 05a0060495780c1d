/*
 * Clicking quits the application through Application.Quit.
 */
using UnityEngine;

public class ExitBtn : MonoBehaviour {

	private void OnClick () {
        Application.Quit();
	}

}
