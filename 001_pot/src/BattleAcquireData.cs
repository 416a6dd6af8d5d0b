/// <summary>
/// What a battle has won, for the result screens: RuntimeData.BattleAcquireData under the name that
/// the result screen uses.
/// </summary>
public class BattleAcquireData : RuntimeData.BattleAcquireData {
}
