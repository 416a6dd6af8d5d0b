/*
 * Plays the summon reveal through an Animator integer named state, then hands control to the
 * summon direction script. AnimStart picks one of three black stages by rarity. BlackEnd moves to
 * show, and ShowEnd moves to end, which sets the direction phase to rarity_effect. RarityAnimStart
 * separately switches on the effect object for one rarity.
 */
using UnityEngine;

public class GachaDirection : MonoBehaviour
{
	public enum AnimeState
	{
		none,
		shadow,
		black_1,
		black_2,
		black_3,
		show,
		end,
	}
	
	[SerializeField]
	Animator animator;
	
	[SerializeField]
	GameObject[] RarityAnimation;
	
	[SerializeField]
	ui_summon_direction directionScript;
	
	AnimeState _animeState = AnimeState.shadow;
	
	public AnimeState State
	{
		set
		{
			_animeState = value;
			
			// none and end both write 5, but only end also advances the direction phase.
			switch(_animeState)
			{
				case AnimeState.none:
					animator.SetInteger("state" , 5);
				break;
				case AnimeState.shadow:
					animator.SetInteger("state" , 0);
				break;
				case AnimeState.black_1:
					animator.SetInteger("state" , 1);
				break;
				case AnimeState.black_2:
					animator.SetInteger("state" , 2);
				break;
				case AnimeState.black_3:
					animator.SetInteger("state" , 3);
				break;
				case AnimeState.show:
					animator.SetInteger("state" , 4);
				break;
				
				case AnimeState.end:
					animator.SetInteger("state" , 5);
					directionScript.MainPhase = ui_summon_direction.Phase.rarity_effect;
				break;
			}
		}
	}
	
	public void BlackEnd()
	{
		State = AnimeState.show;
	}
	
	public void ShowEnd()
	{
		State = AnimeState.end;
	}
	
	public void AnimStart(pot.RarityKind rarity)
	{
		switch(rarity) {
		case pot.RarityKind.N:
		case pot.RarityKind.HN :
			State = AnimeState.black_1;
			break;
		case pot.RarityKind.R :
		case pot.RarityKind.HR :
			State = AnimeState.black_2;
			break;
		// SR, SSR, L and any rarity not listed above fall through to black_3.
		default:
			State = AnimeState.black_3;
			break;
		}
	}
		
	public void RarityAnimStart(pot.RarityKind rarity)
	{
		// RarityAnimation needs at least seven entries in the order N, HN, R, HR, SR, SSR, L; an
		// unlisted rarity activates nothing.
		switch(rarity) {
		case pot.RarityKind.N :
			RarityAnimation[0].SetActive(true);
			break;
		case pot.RarityKind.HN :
			RarityAnimation[1].SetActive(true);
			break;
		case pot.RarityKind.R  :
			RarityAnimation[2].SetActive(true);
			break;
		case pot.RarityKind.HR :
			RarityAnimation[3].SetActive(true);
			break;
		case pot.RarityKind.SR :
			RarityAnimation[4].SetActive(true);
			break;
		case pot.RarityKind.SSR :
			RarityAnimation[5].SetActive(true);
			break;
		case pot.RarityKind.L :
			RarityAnimation[6].SetActive(true);
			break;
		}
	}
}
