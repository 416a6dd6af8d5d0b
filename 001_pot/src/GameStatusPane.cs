using UnityEngine;

/// <summary>
/// The status pane of the battle: the enemy that comes next and the wave counter, the treasure
/// chests won (DropItemIcons: wood, bronze, silver, gold and the other drops), how many more dolls
/// the map takes, the telops, the jar that the drops fly into, and the balloons beside the units.
/// </summary>
public class GameStatusPane : MonoBehaviour {
	[SerializeField]
	private NextEnemyShow		nextEnemyShow;
	[SerializeField]
	private NextWaveEnemy		nextWaveEnemy;
	[SerializeField]
	private DropItemCheck[]		dropItemIcons	= new DropItemCheck[0];
	[SerializeField]
	private TextMesh			sortieText;
	[SerializeField]
	private AcquireTelopManager	acquireTelopManager;
	[SerializeField]
	private BattleJarManager	battleJarManager;
	[SerializeField]
	private CharaBalloonManager	charaBalloonManager;

	public NextEnemyShow NextEnemyShow {
		get { return nextEnemyShow; }
	}

	public NextWaveEnemy NextWaveEnemy {
		get { return nextWaveEnemy; }
	}

	public DropItemCheck[] DropItemIcons {
		get { return dropItemIcons; }
	}

	public AcquireTelopManager AcquireTelopManager {
		get { return acquireTelopManager; }
	}

	public BattleJarManager BattleJarManager {
		get { return battleJarManager; }
	}

	public CharaBalloonManager CharaBalloonManager {
		get { return charaBalloonManager; }
	}

	/// <summary>
	/// What flies into the jar is won through add_item.
	/// </summary>
	public void Init( WaveManager wave_manager, MainUpdate.AddItem add_item, CommandoLogManager commando_log_manager ) {
		battleJarManager.Init( add_item );
	}

	public void doUpdate() {
		battleJarManager.doUpdate();
		charaBalloonManager.doUpdate();
	}

	/// <summary>
	/// How many more dolls the map takes.
	/// </summary>
	public void SetSorite( int count ) {
		sortieText.text	= count.ToString();
	}
}
