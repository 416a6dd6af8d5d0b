/*
 * Draws an integer as a row of digit sprites, each an instance of numberPrefab parented under this
 * object. setValueFunc picks a sprite set by disposition, appends one renderer per digit starting
 * from the ones digit, then lays the row out from the last-created renderer to the first according
 * to the anchor. The setValue overloads and setSlashValue clear the old digits first.
 * setSlashValue builds the right number and a slash without layout, then the left number, so one
 * layout pass covers both.
 */
using UnityEngine;
using System.Collections.Generic;

using pot;

public class headerNum : MonoBehaviour {

	public enum Anchor {
        left,           // 左端
        center,         // 中央
        right,          // 右端
	}
	
	/// <summary>
	/// Indices into spriteNumbers after the digits 0 to 9: comma is 10 and slash 11.
	/// </summary>
	public enum ValueResSet {
		comma = 10,     // コンマ
		slash,          // スラッシュ
	}

	[SerializeField]
	ResLevelSet[]    spriteSets  = null;
	[SerializeField]
	GameObject       numberPrefab= null;

    List<SpriteRenderer> numbers = new List<SpriteRenderer>();
 
    ResLevelSet  res;

    [SerializeField]
    pot.CharaAttributeKind disposition= pot.CharaAttributeKind.Fire;

	[SerializeField]
	int             _value= 12345;
	[SerializeField]
	Anchor			_anchor= Anchor.right;

	//------------------------------
	
    public void numbersTransparency( float a ) {
        // Alters only alpha, while numbersColor alters only RGB, so the two combine;
        // setNumberColor replaces the whole color.
        if ( ( numbers == null ) == true ) { return; }
        foreach( SpriteRenderer num in numbers ) {
            num.color = new Color( num.color.r, num.color.g, num.color.b, a );
        }
    }
    
    public void numbersColor( Color color ) {
        if ( ( numbers == null ) == true ) { return; }
        foreach( SpriteRenderer num in numbers ) {
            num.color = new Color( color.r, color.g, color.b, num.color.a );
        }
    }

    //------------------------------
    
	public int value {
		get {
			return _value;
		}
		// Redraws only on a change, whereas setValue always rebuilds.
		set {
			if ( _value != value ) {
				setValue( value );
			}
		}
	}
	
	//------------------------------
	
	public Anchor TextAnchor {
		set {
			_anchor= value;
		}
	}

	//------------------------------
	
    public float RightWidthPos {
        get {
            // Takes the renderer with the largest centre x and returns its right edge; with no
            // digits it returns -9999, since a default Bounds has zero size.
            float pos= -9999f;
            Bounds bounds= new Bounds();
            foreach( SpriteRenderer num in numbers ) {
                Bounds chk_bounds= num.bounds;
                if ( pos < chk_bounds.center.x ) {
                    pos= chk_bounds.center.x;
                    bounds= chk_bounds;
                }
            }
            pos += bounds.size.x/2;
            return pos;
        }
    }
    //------------------------------
    
    public float LeftWidthPos {
        get {
            // Mirror of RightWidthPos: leftmost centre minus half its width, or 9999 with no
            // digits.
            float pos= 9999f;
            Bounds bounds= new Bounds();
            foreach( SpriteRenderer num in numbers ) {
                Bounds chk_bounds= num.bounds;
                if ( pos > chk_bounds.center.x ) {
                    pos= chk_bounds.center.x;
                    bounds= chk_bounds;
                }
            }

            pos -= bounds.size.x/2;
            return pos;
        }
    }

	//------------------------------

	public void setSlashValue( int left, int right ) {
		ValueClear();
		// setSlashValue(12, 30) leaves renderers for 0, 3, slash, 2, 1; laying them out from the
		// end reads 12/30, and add_width carries the first part's width so the anchor spans the
		// whole text.
		float add_width= setValueFunc( right, 20, false, true, 0f, _anchor );
		float width= setValueFunc( left, 20, false, false, add_width, _anchor );
	}

	//------------------------------

	public void setValue( int value ) {
		ValueClear();
		float width = setValueFunc( value, 20, false, false, 0f, _anchor );
	}

	//------------------------------

	public void setValue( int value, Anchor anchor ) {
		// The anchor is stored, so later calls without one keep it.
		_anchor = anchor;
		ValueClear();
		float width = setValueFunc( value, 20, false, false, 0f, _anchor );
	}

    //------------------------------

    public void setValue( int value, int digit, bool comma = false ) {
		ValueClear();
        float width= setValueFunc( value, digit, comma, false, 0f, _anchor );
    }

	//------------------------------

	public void ValueClear() {
        
        // 表示を消す
        foreach ( SpriteRenderer num in numbers ) {

            if ( num == null ) {
                continue;
            }
            
            Destroy( num.gameObject );
        }
		numbers.Clear();
	}

	//------------------------------

	float setValueFunc( int value, int digit, bool comma, bool slash, float setWidth, Anchor anchor ) {

        _value = value;

        // A disposition outside spriteSets falls back to set 0.
        int cond= (int)disposition;
        if ( cond < 0 || cond >= spriteSets.Length ) {
            cond= 0;
        }
        res = spriteSets[ cond ];

		// 数字の作成
		float width = setWidth;
		int i = numbers.Count;
		int d = 1;

		// A negative digit count becomes 0; a negative value draws nothing, since it is below d =
		// 1 and is not 0.
		if (digit < 0) {
			digit = 0;
		}

		int count = 0;
		for (int ii = 0; ii < digit; ++ii) {// 桁数
			if (value < d) {// 数字の先頭か値が０
				// Zero would otherwise stop the loop with nothing drawn, so it gets a single 0
				// sprite.
				if (value == 0) {// 初回０の特殊処理
					if (CreateNumberObject(0)) {
						numbers[i].sprite = res.spriteNumbers[ 0 ];
						width += numbers[i].sprite.bounds.size.x;
						++i;
					}
				}
				break;
			}
			// A comma goes before every fourth digit from the right: 1234567 yields 7, 6, 5,
			// comma, 4, 3, 2, comma, 1, read as 1,234,567.
			if (comma && count >= 3) {// ３桁区切り表示
				if (CreateNumberObject((int)ValueResSet.comma)) {
                    numbers[i].sprite = res.spriteNumbers[ (int)ValueResSet.comma ];
					width += numbers[i].sprite.bounds.size.x;
					++i;
					count = 0;
				}
			}
			//数の設定
			if (value >= d){
				if (CreateNumberObject((value / d) % 10)){
                    numbers[i].sprite = res.spriteNumbers[ (int)((value / d) % 10) ];
					width += numbers[i].sprite.bounds.size.x;
					++i;
				}
			}
			++count;
			d *= 10;
		}
		// 表示されていない数字は9で埋める
		if ( value >= d ) {
			count = 0;
			width = setWidth;
			foreach (SpriteRenderer sprite in numbers) {
				if (comma && count >= 3) {
					width += sprite.sprite.bounds.size.x;
					count = 0;
				} else {
					sprite.sprite = res.spriteNumbers[9];
					width += sprite.sprite.bounds.size.x;
					++count;
				}
			}
		}
		
		// スラッシュ
		if (slash) {
			if (CreateNumberObject((int)ValueResSet.slash)){
                numbers[i].sprite = res.spriteNumbers[(int)ValueResSet.slash];
				width += numbers[i].sprite.bounds.size.x;
				++i;
				count = 0;
			}
			return width;
		}

        // アフターの位置合わせ
        
        GameObjectCommon.ChildLayerUnifyAll( gameObject, gameObject.layer );
        
		// For three digits of width w, from most to least significant, right gives -2w, -w, 0,
		// center gives -w, 0, w and left gives 0, w, 2w.
		float base_pos= - width;
		switch (anchor) {
		case Anchor.left:
			base_pos = 0f;
			break;
		case Anchor.center:
			base_pos = -(width / 2f);// 中央よせ
			break;
		case Anchor.right:
			base_pos = -width;
			break;
		}

		// From the second renderer on, each step is half the previous sprite plus half the current
		// one, so digits of different widths sit edge to edge.
		for (int ii = i - 1; ii > -1; --ii) {
			float size = numbers[ ii ].sprite.bounds.size.x;
            
			if (anchor == Anchor.left) {
				size = 0f;
			} else if (anchor == Anchor.center){
				size /= 2;
			}

			if (numbers.Count > ii + 1) {
				size = numbers[ii + 1].sprite.bounds.size.x*0.5f+numbers[ii].sprite.bounds.size.x*0.5f;
			}

			numbers[ii].transform.localPosition = new Vector3(base_pos + size, 0f, 0f);

			base_pos += size;

		}
		return width;
	}

	//------------------------------

	bool CreateNumberObject(int num) {
        
        // Returns false and creates nothing when the set has no sprite at that index; callers then
        // skip the glyph without advancing i or width.
        if ( res.spriteNumbers.Length > num ) {
            if ( res.spriteNumbers[num] != null ) {
                GameObject obj= Instantiate( numberPrefab ) as GameObject;
                obj.transform.parent = gameObject.transform;
                obj.transform.localScale= Vector3.one;
                numbers.Add( obj.GetComponent<SpriteRenderer>() );
                return true;
            }
        }
        return false;
		
	}

    public void setNumberColor( Color color ) {
        foreach ( SpriteRenderer n in numbers ) {
            n.color= color;
        }
    }

}
