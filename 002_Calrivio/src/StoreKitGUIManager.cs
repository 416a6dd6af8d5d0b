/*
 * Declares an empty component deriving from Prime31.MonoBehaviourGUI, adding no members of its
 * own.
 */
using UnityEngine;


public class StoreKitGUIManager : Prime31.MonoBehaviourGUI
{
}
