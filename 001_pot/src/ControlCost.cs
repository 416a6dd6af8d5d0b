using UnityEngine;

/// <summary>
/// The player's cost in battle: it rises by one every PlayerConst.COST_UP_TIME seconds up to its
/// max, dolls are put by spending it, and TotalSpendCost counts what has been spent. The number
/// on the card screen follows it (doUpdate_show).
/// </summary>
public class ControlCost {
	private int		cost;
	private int		max_cost;
	private int		total_spend_cost;
	private float	timer;
	private ShowValueNumberPrefab	show;

	public ControlCost( int cost, int max_cost, ShowValueNumberPrefab show ) {
		this.cost		= cost;
		this.max_cost	= max_cost;
		this.show		= show;
		doUpdate_show();
	}

	public int CostValue {
		get { return cost; }
	}

	public int TotalSpendCost {
		get { return total_spend_cost; }
	}

	public void SetCost( int value ) {
		cost	= Mathf.Clamp( value, 0, max_cost );
		timer	= 0f;
	}

	/// <summary>
	/// Adds to the cost; what is taken counts as spent.
	/// </summary>
	public void Add( int value ) {
		if( value < 0 ) {
			total_spend_cost	+= Mathf.Min( -value, cost );
		}
		SetCost( cost + value );
		doUpdate_show();
	}

	public void doUpdate() {
		timer	+= Time.deltaTime;
		while( timer >= PlayerConst.COST_UP_TIME ) {
			timer	-= PlayerConst.COST_UP_TIME;
			cost	= Mathf.Min( cost + 1, max_cost );
		}
		doUpdate_show();
	}

	public void doUpdate_show() {
		show.ValueChange( cost );
	}
}
