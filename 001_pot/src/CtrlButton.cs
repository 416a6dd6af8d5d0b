using UnityEngine;

/// <summary>
/// A button drawn by its own sprite and animator, without a label (the back button, the arrows
/// of the summon screen).
/// </summary>
public class CtrlButton : Control
{
}
