using pot;

/// <summary>
/// The treasure chests that a battle has won so far, counted by kind.
/// </summary>
public class TreasureChest {
	public int	woodChest;
	public int	bronzeChest;
	public int	silverChest;
	public int	goldChest;

	public void ChestAdd( ContainerKind container ) {
		switch( container ) {
		case ContainerKind.wood:	woodChest++;	break;
		case ContainerKind.bronze:	bronzeChest++;	break;
		case ContainerKind.silver:	silverChest++;	break;
		case ContainerKind.gold:	goldChest++;	break;
		default: break;
		}
	}
}
