using UnityEngine;

/// <summary>
/// Cards without a face picture use Face.None.
/// </summary>
public enum Suit { Spade, Club, Heart, Diamond }
public enum Face { None, Jack, Queen, King }

/// <summary>
/// One dealt card: value 1 for an ace, 10 for a face.
/// </summary>
public class Card : MonoBehaviour
{
	public Suit suit;
	public Face face;
	public int value;
	public bool faceUp;
}
