using UnityEngine;

/// <summary>
/// A card of the battle's hand: which doll of the party it is, and its picture and blank frame.
/// </summary>
public class CardStructure {
	public int		charaNumber;
	public Sprite	spriteCard;
	public Sprite	spriteBlank;
}
