using UnityEngine;

/// <summary>
/// Cards without a face picture use Face.None.
/// </summary>
public enum Suit { Spade, Club, Heart, Diamond }
public enum Face { None, Jack, Queen, King }
