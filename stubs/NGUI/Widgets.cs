// Stand-ins for NGUI's widgets: UILabel (text), UISprite (sprite name), UITexture (texture), UISlider (value).
using UnityEngine;

public class UIWidget : MonoBehaviour { }

public class UILabel : UIWidget
{
	public string text { get; set; } = "";
}

public class UISprite : UIWidget
{
	public string spriteName { get; set; }
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}

public class UISlider : MonoBehaviour
{
	public float value { get; set; }
}
