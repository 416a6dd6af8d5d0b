/*
 * Exposes a shop plate's button and text fields and swaps its bargain badge sprite.
 */
using UnityEngine;

using System.Collections.Generic;

public class ShopBuyPlate : MonoBehaviour
{
	[SerializeField]
	Control			button;
	
	[SerializeField]
	TextMesh		price;
	
	[SerializeField]
	TextMesh		stone_num;

	[SerializeField]
	SpriteRenderer bargain;

	[SerializeField]
	List<Sprite> res_sprite;

	public Control Button
	{
		get{ return button;}
		set{ button = value;}
	}

	public TextMesh Price
	{
		get{ return price;}
		set{ price = value;}
	}

	public TextMesh StoneNum
	{
		set{ stone_num = value;}
		get{ return stone_num;}
	}

	public void SetBargain(int cnt)
	{
		// cnt indexes res_sprite directly, so it must be from 0 to the list count minus one.
		bargain.sprite = res_sprite[cnt];
	}
}
