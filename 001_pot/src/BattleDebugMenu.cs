using UnityEngine;

/// <summary>
/// The battle screen's debug menu panel; the battle only keeps a reference to it.
/// </summary>
public class BattleDebugMenu : MonoBehaviour
{
}
