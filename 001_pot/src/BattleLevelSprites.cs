using UnityEngine;

/// <summary>
/// One colour of the battle level numbers over a unit: a sprite for each level, and the one for
/// the top level.
/// </summary>
[System.Serializable]
public class BattleLevelSprites {
	public Sprite[]	LevelSprite	= new Sprite[0];
	public Sprite	LevelMaxSprite;
}
