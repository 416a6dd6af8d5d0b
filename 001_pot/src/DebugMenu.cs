using pot;

/// <summary>
/// The assets of a debug battle: the party that a debug menu sets (RuntimeData._temp_debug_party)
/// is loaded with the battle and let go with it.
/// </summary>
public static class DebugMenu {
	public static void test_loadSet() {
		if( RuntimeData._temp_debug_party == null ) {
			return;
		}
		foreach( UsrUnitData unit in RuntimeData._temp_debug_party ) {
			RuntimeData.requestLoadUnit( unit.MstUnitData, null );
			RuntimeData.requestLoadCard( unit.MstUnitData, null );
		}
	}

	public static void test_unloadSet() {
		if( RuntimeData._temp_debug_party == null ) {
			return;
		}
		foreach( UsrUnitData unit in RuntimeData._temp_debug_party ) {
			RuntimeData.unloadUnitSprite( unit.MstID );
			RuntimeData.unloadCardSprite( unit.MstID );
		}
	}
}
