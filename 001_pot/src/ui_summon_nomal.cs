using UnityEngine;
using pot;

/// <summary>
/// The result of a summon (scene "ui_summon_set"): the summon screen hands on the banner it drew
/// from and the result, the performance (ui_summon_direction) shows the dolls one by one, then
/// their cards lie in rows under resultRoot. Back returns to the summon screen, which shows that
/// banner again.
/// </summary>
public class ui_summon_nomal : ui_template
{
	const int LINE_CARDS = 5;
	const float CardShiftX = 9.0f;
	const float CardShiftY = -8.3f;

	public static UsrSummonMenuItem gachaData = null;
	public static UsrSummonResult summonResult = null;

	[SerializeField]
	private ui_summon_direction direction;

	[SerializeField]
	private GameObject resultRoot;

	[SerializeField]
	private GameObject cardPrefabObject;

	protected override bool onLoad()
	{
		foreach (UsrUnitData unit in summonResult.Units)
		{
			RuntimeData.requestLoadCard(unit.MstUnitData);
		}
		StartCoroutine(RuntimeData.loadResource());
		return true;
	}

	protected override bool onLoading()
	{
		return !RuntimeData.isLoading;
	}

	protected override bool onInit()
	{
		title = global::commonButtons.eState.summon;
		BGM("10_Summon");

		resultRoot.SetActive(false);
		direction.Play(summonResult.Units);
		return base.onInit();
	}

	protected override bool onUpdate()
	{
		if (direction.isEnd && !resultRoot.activeSelf)
		{
			showResult();
		}
		return base.onUpdate();
	}

	private void showResult()
	{
		resultRoot.SetActive(true);
		Vector3 pos = Vector3.zero;
		for (int i = 0; i < summonResult.Units.Length; i++)
		{
			CardPrefab card = CardPrefab.show(cardPrefabObject, summonResult.Units[i]);
			card.transform.parent = resultRoot.transform;
			card.transform.localPosition = pos;

			pos.x += CardShiftX;
			if ((i + 1) % LINE_CARDS == 0)
			{
				pos.x = 0f;
				pos.y += CardShiftY;
			}
		}
	}
}
