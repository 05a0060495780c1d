/*
 * Clicking shows the assigned dialog object; CloseDlg hides it again.
 */
using UnityEngine;

public class GameInfoBtn : MonoBehaviour {

	public GameObject dlg;

	void OnClick () {
		dlg.SetActive(true);
	}

	public void CloseDlg(){
		dlg.SetActive(false);
	}


}
