/*
 * Clicking sets the table's isNormalMode flag to this button's isNormal value.
 */
using UnityEngine;

public class DifficultyBtn : MonoBehaviour
{
	public bool isNormal;

	private void OnClick(){
		TableController.Get().isNormalMode = isNormal;
	}
}
