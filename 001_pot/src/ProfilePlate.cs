/*
 * Holds references to a profile plate's sprite and text fields for other code to fill.
 */
using UnityEngine;

public class ProfilePlate : MonoBehaviour
{
	public SpriteRenderer   unit_card;
	public TextMesh         player_name;
	public TextMesh         player_id;
	public TextMesh         rank;
	public TextMesh         cost;
	public TextMesh         info_text;
}
