// Stand-in for NGUI's NGUITools: PlaySound only logs the clip and volume; AddChild instantiates under a parent.
using System.Globalization;
using UnityEngine;

public static class NGUITools
{
	public static void PlaySound(AudioClip clip, float volume)
	{
		Debug.Log($"Sound: {clip?.name} at volume {volume.ToString(CultureInfo.InvariantCulture)}");
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab) => Object.Instantiate(prefab, parent.transform);
}
