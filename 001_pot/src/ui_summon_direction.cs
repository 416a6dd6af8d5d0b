using UnityEngine;
using pot;

/// <summary>
/// The performance of a summon's result (ui_summon_nomal), one doll after the other: the gacha
/// direction darkens by the doll's rarity and ends by handing over to the rarity effect
/// (GachaDirection), which shows the doll's card and, once played, hands over to exit
/// (ui_summon_Rarityanim); exit goes on to the next doll, and after the last one to end.
/// </summary>
public class ui_summon_direction : MonoBehaviour
{
	public enum Phase
	{
		none,
		direction,
		rarity_effect,
		exit,
		end,
	}

	[SerializeField]
	GachaDirection gachaDirection;

	[SerializeField]
	CardPrefab card;

	UsrUnitData[] units = new UsrUnitData[0];
	int index;
	Phase phase = Phase.none;

	public Phase MainPhase
	{
		set
		{
			phase = value;
			switch (phase)
			{
			case Phase.direction:
				card.gameObject.SetActive(false);
				gachaDirection.AnimStart(units[index].MstUnitData.Rarity);
				break;

			case Phase.rarity_effect:
				card.Init(units[index]);
				card.gameObject.SetActive(true);
				gachaDirection.RarityAnimStart(units[index].MstUnitData.Rarity);
				break;

			case Phase.exit:
				// The rarity effect is put away, so that it plays again for the next doll.
				foreach (ui_summon_Rarityanim effect in GetComponentsInChildren<ui_summon_Rarityanim>(true))
				{
					effect.gameObject.SetActive(false);
				}
				gachaDirection.State = GachaDirection.AnimeState.none;
				index++;
				MainPhase = (index < units.Length) ? Phase.direction : Phase.end;
				break;

			case Phase.end:
				card.gameObject.SetActive(false);
				break;
			}
		}
	}

	public bool isEnd
	{
		get { return phase == Phase.end; }
	}

	/// <summary>
	/// Starts the performance of the summoned units; with none it ends at once.
	/// </summary>
	public void Play(UsrUnitData[] summoned)
	{
		units = summoned;
		index = 0;
		MainPhase = (units.Length > 0) ? Phase.direction : Phase.end;
	}
}
