/*
 * Presents four integers through text meshes: price, amount, total points and remaining points.
 * Each setter writes the number as text, and each getter parses it back with Int32.Parse, which
 * throws a FormatException when the text is not a plain integer.
 */
using UnityEngine;
using System;

public class text_summon : MonoBehaviour
{
    [SerializeField]
    private TextMesh textPrice;
    [SerializeField]
    private TextMesh textAmount;
    [SerializeField]
    private TextMesh textTotalPoint;
    [SerializeField]
    private TextMesh textRemainPoint;

    public int price
    {
        get { return Int32.Parse(textPrice.text); }
        set { textPrice.text = value.ToString(); }
    }

    public int amount
    {
        get { return Int32.Parse(textAmount.text); }
        set { textAmount.text = value.ToString(); }
    }

    public int totalPoint
    {
        get { return Int32.Parse(textTotalPoint.text); }
        set { textTotalPoint.text = value.ToString(); }
    }

    public int remainPoint
    {
        get { return Int32.Parse(textRemainPoint.text); }
        set { textRemainPoint.text = value.ToString(); }
    }
}
