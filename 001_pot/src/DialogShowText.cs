/*
 * Holds headerNum displays and sets one by index, ignoring indexes at or past the end of the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogShowText : MonoBehaviour {

    [SerializeField]
    private List<headerNum> headerNumList;

    public void SetIntValue(int i, int value)
    {
        if (headerNumList == null || headerNumList.Count <= i) return;
        headerNumList[i].setValue(value);
    }
}
