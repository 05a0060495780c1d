using UnityEngine;

public class DifficultyBtn : MonoBehaviour
{
	/// <summary>
	/// Sets the table's normal or other mode on click.
	/// </summary>
	public DifficultyBtn ()
	{
	}

	public bool isNormal;

	private void OnClick(){
		TableController.Get().isNormalMode = isNormal;
	}
}
