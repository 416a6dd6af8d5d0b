/*
 * Draws an integer as sprite digits centred on the object. setValue picks a digit sprite set by
 * attribute and caps the value at 9999. It fills renderers from the most significant digit,
 * centres them by their summed sprite widths, and disables the renderers left over.
 */
using UnityEngine;
using pot;


public class unitBoxCardStatusNumber : MonoBehaviour {

	[SerializeField]
	private ResLevelSet[] spriteSets;
	[SerializeField]
	private SpriteRenderer[] numbers;

	ResLevelSet res;
	[SerializeField]
	private pot.CharaAttributeKind disposition = CharaAttributeKind.Fire;
	[SerializeField]
	private int _value = 999;
	public int value { get {return _value;}}

	public void setValue(pot.CharaAttributeKind disposition, int value)
	{
		this.disposition = disposition;
		// The uncapped value is stored, so value can read back above the 9999 that is drawn.
		this._value = value;

		//一旦すべて表示
		for(int i=0;i<numbers.Length;++i)
		{
			numbers[i].enabled = true;
		}

		int set_nueme = (int)disposition;
		// An attribute outside the sprite sets falls back to set 0.
		if(set_nueme < 0 ||  set_nueme >= spriteSets.Length){
			set_nueme = 0;
		}

		res = spriteSets[set_nueme];

		//間隔と位置調整
		float w = 0f;
		int j = 0;

		if(value >= 9999){
			value = 9999;
		}

		// Only digits actually present are filled: 1234 uses four renderers and 50 uses two. At
		// least four renderers are needed for the largest value.
		if(value >= 1000){
			numbers[j].sprite = res.spriteNumbers[ value/1000%10 ];
			w += numbers[j].sprite.bounds.size.x;
			j++;
		}
		if(value >= 100){
			numbers[j].sprite = res.spriteNumbers[ value/100%10 ];
			w += numbers[j].sprite.bounds.size.x;
			j++;
		}
		if(value >= 10){
			numbers[j].sprite = res.spriteNumbers[ value/10%10 ];
			w += numbers[j].sprite.bounds.size.x;
			j++;
		}
		{
			numbers[j].sprite = res.spriteNumbers[ value%10 ];
			w += numbers[j].sprite.bounds.size.x;
			j++;
		}

		// Starts half the total width to the left. Example: three digits 1 wide each give x = -1.5
		// and centres at -1, 0 and 1.
		float x = -(w/2.0f);
		for(int i = 0; i < j; ++i)
		{
			float ww = numbers[i].sprite.bounds.size.x;
			numbers[i].transform.localPosition = new Vector3(x + ww/2.0f,0,0);

			x+=ww;
		}
		
		//消去
		for(;j < numbers.Length;++j)
		{
			numbers[j].enabled = false;
		}
	}

}
