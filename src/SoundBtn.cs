/*
 * Clicking sets music volume to 0.25 or 0, or voice volume to 1 or 0, depending on isMusic and
 * isOn.
 */
using UnityEngine;

public class SoundBtn : MonoBehaviour
{
	public bool isOn;
	public bool isMusic;
	
	private void OnClick(){
		if(isOn&&isMusic)
			TableController.musicVol = 0.25f;
		if(!isOn&&isMusic)
			TableController.musicVol = 0f;
		
		if(isOn&&!isMusic)
			TableController.voiceVol = 1.0f;
		if(!isOn&&!isMusic)
			TableController.voiceVol = 0f;
	}
}
