using UnityEngine;

/// <summary>
/// The dealer's current strip level.
/// </summary>
public class StripControl : MonoBehaviour
{
	public int stripLevel;
}
