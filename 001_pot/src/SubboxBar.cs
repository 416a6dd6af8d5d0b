/*
 * Declares a Control subtype that adds no members of its own.
 */
using UnityEngine;

public class SubboxBar : Control {
	//ユニットボックス


}
