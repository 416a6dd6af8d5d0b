using UnityEngine;

/// <summary>
/// A card or doll picture, kept by RuntimeData under its resource name: the sprite given, or the
/// sprite of that name in the bundle given.
/// </summary>
public class ResCardSprite
{
	private readonly string name;
	private readonly Sprite sprite;

	public ResCardSprite(string name, AssetBundle bundle, Sprite sprite)
	{
		this.name	= name;
		this.sprite	= sprite;
	}

	public ResCardSprite(string name, AssetBundle bundle)
		: this(name, bundle, bundle.Load(name, typeof(Sprite)) as Sprite)
	{
	}

	public Sprite Sprite
	{
		get { return sprite; }
	}
}
