using UnityEngine;

/// <summary>
/// A doll walking in place on a summon plate, from the doll's unit sprites (which the screen has
/// loaded). A tap on it raises TapeFlag, which the screen reads and lowers.
/// </summary>
public class dollstatus_smallChara : Control
{
	[SerializeField]
	private CharaSprite chara;

	private bool tapeFlag;

	public bool TapeFlag
	{
		get { return tapeFlag; }
		set { tapeFlag = value; }
	}

	public void init(pot.UsrUnitData unit)
	{
		chara.ResSprite = RuntimeData.GetUnitSprite(unit.MstID);
		chara.AnimId = ResUnitSprite.EAnim.WALK_F_ANIM;
	}

	public override void onUpdate()
	{
		chara.doUpdateSprite(Time.deltaTime);
	}

	public override void onTaped(Control sender, Vector2 pos, Vector2 dif)
	{
		tapeFlag = true;
		base.onTaped(sender, pos, dif);
	}
}
