// Stand-in for NGUI's UICamera, the input and the screen: Click sends OnClick as NGUI does; Describe is a
// text picture of what is visible (labels, buttons, sprites, textures, sliders).
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class UICamera
{
	// Nothing happens for a hidden object or a disabled button.
	public static void Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return;
		var button = go.GetComponent<UIButton>();
		if (button != null && !button.isEnabled) return;
		EngineLoop.Send(go, "OnClick");
	}

	// One line per visible object that shows something, indented two spaces per shown ancestor.
	public static string Describe()
	{
		var sb = new StringBuilder();
		foreach (var go in EngineLoop.World.ToArray())
			if (go.transform.parent == null && go.activeInHierarchy) Walk(go, 0, sb);
		return sb.ToString().TrimEnd('\n');
	}

	static void Walk(GameObject go, int depth, StringBuilder sb)
	{
		var parts = new List<string>();
		var label = go.GetComponent<UILabel>();
		if (label != null) parts.Add("\"" + (label.text ?? "").Replace("\n", "\\n") + "\"");
		var button = go.GetComponent<UIButton>();
		if (button != null) parts.Add(button.isEnabled ? "[button]" : "[button, disabled]");
		var sprite = go.GetComponent<UISprite>();
		if (sprite != null) parts.Add("sprite:" + sprite.spriteName);
		var tex = go.GetComponent<UITexture>();
		if (tex != null) parts.Add(tex.mainTexture == null ? "texture:none" : "texture:" + tex.mainTexture.width + "x" + tex.mainTexture.height);
		var slider = go.GetComponent<UISlider>();
		if (slider != null) parts.Add("slider:" + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
		if (parts.Count > 0)
		{
			sb.Append(' ', depth * 2).Append(go.name).Append(": ").Append(string.Join(" ", parts)).Append('\n');
			depth++;
		}
		for (int i = 0; i < go.transform.childCount; i++)
		{
			var child = go.transform.GetChild(i).gameObject;
			if (child.activeSelf) Walk(child, depth, sb);
		}
	}
}
