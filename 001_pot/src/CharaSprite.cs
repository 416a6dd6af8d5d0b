using UnityEngine;

/// <summary>
/// A unit drawn from its sprite sheet on this object's SpriteRenderer. Its owner advances the
/// animation with doUpdateSprite; setting AnimId to another animation starts that one.
/// </summary>
[RequireComponent(typeof(SpriteRenderer))]
public class CharaSprite : MonoBehaviour
{
	private ResUnitSprite resSprite;
	private ResUnitSprite.EAnim animId = ResUnitSprite.EAnim.STAND_R_ANIM;
	private float animTime;

	public Sprite sprite
	{
		get { return GetComponent<SpriteRenderer>().sprite; }
		set { GetComponent<SpriteRenderer>().sprite = value; }
	}

	public ResUnitSprite ResSprite
	{
		get { return resSprite; }
		set
		{
			resSprite = value;
			animTime = 0;
		}
	}

	public ResUnitSprite.EAnim AnimId
	{
		get { return animId; }
		set
		{
			if (animId != value)
			{
				animId = value;
				animTime = 0;
			}
		}
	}

	public void doUpdateSprite(float deltaTime)
	{
		if (resSprite == null)
		{
			return;
		}
		int index = 0;
		Vector3 offset = Vector3.zero;
		sprite = resSprite.Sprites[Anim.stepAnim(animTime, resSprite.AnimSet[(int)animId], ref index, ref offset)];
		animTime += deltaTime;
	}
}
