using UnityEngine;
using UnityEngine.UI;
using Calrivio;
using Calrivio.peripheral;
using P31RestKit;

/// <summary>
/// Holds no members.
/// </summary>
public class HomeParty3D : MonoBehaviour {

}
