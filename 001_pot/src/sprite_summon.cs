/*
 * Exposes the local positions of the front and backward text sprite renderers as Vector3
 * properties. When a renderer is not assigned, its getter returns Vector3.zero and its setter does
 * nothing.
 */
using UnityEngine;

public class sprite_summon : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer textFront;
    [SerializeField]
    private SpriteRenderer textBackward;

    public Vector3 TextFront
    {
        get { if (textFront == null) { return Vector3.zero; } { return textFront.transform.localPosition; } }
        set { if (textFront == null) { return; } { textFront.transform.localPosition = value; } }
    }

    public Vector3 TextBackward
    {
        get { if (textBackward == null) { return Vector3.zero; } { return textBackward.transform.localPosition; } }
        set { if (textBackward == null) { return; } { textBackward.transform.localPosition = value; } }
    }

}
