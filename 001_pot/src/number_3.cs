/*
 * Shows a number of up to three digits with sprites: setValue picks a digit sprite for each place,
 * skipping leading zeros, centres the used renderers as a row by their widths, and hides the rest.
 */
using UnityEngine;

// 数値表示（３桁専用）

public class number_3 : MonoBehaviour
{
	[SerializeField]
	private ResLevelSet spriteSet;
	[SerializeField]
	private SpriteRenderer[] numbers;
	[SerializeField]
	private int _value = 999;
	public int value {
		set {
			setValue(value);
		}
		get {
			return _value;
		}
	}
	
	ResLevelSet res;
	
	
	// 表示値を設定
	public void setValue(int value) {
		_value = value;
		
		res = spriteSet;
		
		float width = 0;
		int n = 0;
		
		// 100の位
		if(value>=100) {
			// For 257, the digits 2, 5 and 7 go to numbers[0..2]; 57 uses only numbers[0..1].
			numbers[n].sprite = res.spriteNumbers[(value/100)%10];
			width += numbers[n].sprite.bounds.size.x;
            n++;
        }
		
		// 10の位
		if(value>=10) {
			numbers[n].sprite = res.spriteNumbers[(value/10)%10];
			width += numbers[n].sprite.bounds.size.x;
            n++;
        }
			
		// 1の位
		numbers[n].sprite = res.spriteNumbers[value%10];
		width += numbers[n].sprite.bounds.size.x;
        n++;

        // The row starts at minus half the total width so that it centres on x 0.
        float posX = -width / 2;
        for (int i = 0; i < n; i++) {
            float w = numbers[i].sprite.bounds.size.x;
            numbers[i].transform.localPosition = new Vector3(posX + w / 2, 0, 0);
            numbers[i].enabled = true;
            posX += w;
        }
		for (; n < numbers.Length; n++) {
            numbers[n].enabled = false;
        }
    }
}
