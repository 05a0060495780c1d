/// <summary>
/// Actions the table can offer the player for the current hand.
/// </summary>
public enum OptionType { Split, Hit, Stay, DoubleDown }
