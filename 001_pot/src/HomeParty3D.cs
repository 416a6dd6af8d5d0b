/*
 * Declares an empty MonoBehaviour that adds no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using Calrivio;
using Calrivio.peripheral;

public class HomeParty3D : MonoBehaviour {

}
