/*
 * Keeps the SpriteRenderers of the direct children tinted with the color of the sprite field,
 * copying it once in Start and again every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class SumUpSprite : MonoBehaviour {
    
    public SpriteRenderer sprite;
    
    public float a = 1f;
    
    public List<SpriteRenderer> sprites = new List<SpriteRenderer>();

    void Start () {
        int count = this.gameObject.transform.childCount;
        // Only direct children are scanned, and children without a SpriteRenderer are skipped.
        // Entries set in the inspector stay in the list.
        for(int i = 0; i < count; i++) {
            Transform child = this.transform.GetChild(i);
            SpriteRenderer child_sprite = child.gameObject.GetComponent<SpriteRenderer>();
            if(child_sprite != null) {
                sprites.Add(child_sprite);
            }
        }
        
        foreach(SpriteRenderer s in sprites) {
            s.color = sprite.color;
        }
    }
    
    void Update () {
        foreach(SpriteRenderer s in sprites) {
            s.color = sprite.color;
        }
    }
}
