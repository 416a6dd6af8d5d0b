using UnityEngine;

/// <summary>
/// The icon of an item (stones, coins, tickets, points) with its amount.
/// </summary>
public class ItemIcon : MonoBehaviour
{
	[SerializeField]
	private TextMesh valueText;

	public int Value
	{
		set { valueText.text = string.Format("×{0}", value); }
	}
}
