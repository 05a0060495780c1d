/*
 * Clicking plays the clip, disables this button and passes its option to the table.
 */
using UnityEngine;

public class OptionBtn : MonoBehaviour {
	public OptionType option;
	public AudioClip clip;

	public void OnClick () {
		NGUITools.PlaySound(clip, TableController.musicVol);
		GetComponent<UIButton>().isEnabled = false;
		TableController.Get().HandleHandOption(option);
	}
}
