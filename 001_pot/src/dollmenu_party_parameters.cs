/*
 * Acts as the display target for party totals: each property turns a number or string into the
 * text of an assigned TextMesh. cost, hp and skil can also be read back by parsing that text.
 * smartNum wraps a TextMesh array so that atk[i] and dfn[i] address single labels, and a new
 * wrapper over the same array is made on each access.
 */
using UnityEngine;

/**
 * パーティ編成で出てくるパラメーターのコンソール
 */
public class dollmenu_party_parameters : MonoBehaviour {
	
	/// <summary>
	/// Holds only the array reference, so writes through it land in the labels themselves.
	/// </summary>
	public class smartNum {
		private TextMesh[] text;
		public smartNum(TextMesh[] text) {
			this.text = text;
		}
		/// <summary>
		/// Writing stores value.ToString(); reading parses the text with int.Parse, which throws
		/// FormatException on non-numeric text.
		/// </summary>
		public int this[int index]{
			set{ text[index].text = value.ToString(); }
			get{ return int.Parse( text[index].text );}
		}
	}
	
	[SerializeField] TextMesh labelCost		= null;
	[SerializeField] TextMesh labelHp		= null;
	[SerializeField] TextMesh[] labelAtk	= null;
	[SerializeField] TextMesh[] labelDfn	= null;
	[SerializeField] TextMesh labelSkil		= null;
	
	[SerializeField] TextMesh skill_name				= null;		// スキル名
	[SerializeField] TextMesh skill_description			= null;		// スキル説明.
	[SerializeField] TextMesh friend_skill_name			= null;		// フレンドスキル.
	[SerializeField] TextMesh friend_skill_description	= null;		// スキル説明.
	
	[SerializeField] TextMesh labelTotalAtk				= null;
	[SerializeField] TextMesh labelTotalDef				= null;
	[SerializeField] TextMesh labelTotalMagicDef		= null;
	
	public int cost{
		set{ labelCost.text = value.ToString(); }
		get{ return int.Parse( labelCost.text ); }
	}
	
	public int hp{
		set{ labelHp.text = value.ToString(); }
		get{ return int.Parse( labelHp.text ); }
	}
	
	/// <summary>
	/// Total and skill setters skip unassigned labels silently; the cost, hp and skil accessors
	/// have no such check.
	/// </summary>
	public int totalAtk{
		set{
			if( labelTotalAtk != null )
			{
				labelTotalAtk.text = string.Format("{0}", value);
			}
		}
	}
	
	public int totalDef{
		set{
			if( labelTotalDef != null )
			{
				labelTotalDef.text = string.Format("{0}", value);
			}
		}
	}
	
	public int totalMagicDef{
		set{
			if( labelTotalMagicDef != null )
			{
				labelTotalMagicDef.text = string.Format("{0}", value);
			}
		}
	}
	
	public smartNum atk {
		get{ return new smartNum(labelAtk); }
	}
	
	public smartNum dfn {
		get{ return new smartNum(labelDfn); }
	}
	
	public string skil{
		set{ labelSkil.text = value; }
		get{ return labelSkil.text; }
	}
	
	public string SkillName{
		set{
			if( skill_name == null )
				return;
			
			skill_name.text = value;
		}
	}
	
	private string SkillDescription{
		set{
			if( skill_description == null )
				return;
			
			skill_description.text = value;
		}
	}
	
	public string FriendSkillName{
		set{
			if( friend_skill_name == null )
				return;
			
			friend_skill_name.text = value;
		}
	}
	
	private string FriendSkillDescription{
		set{
			if( friend_skill_description == null )
				return;
			
			friend_skill_description.text = value;
		}
	}
}
