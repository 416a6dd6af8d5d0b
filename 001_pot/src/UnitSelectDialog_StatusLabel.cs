/*
 * Holds the text, sprite and favorite-marker parts of the unit select dialog, which
 * UnitSelectDialog writes into directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitSelectDialog_StatusLabel : MonoBehaviour {
    
    [SerializeField]
    public TextMesh hp_text;
    
    [SerializeField]
    public TextMesh atk_text;
    
    [SerializeField]
    public TextMesh def_text;
    
    [SerializeField]
    public TextMesh level_text;
    
    [SerializeField]
    public TextMesh sale_text;
    
    [SerializeField]
    public SpriteRenderer name_sprite;
    
    [SerializeField]
    public SpriteRenderer unit_card; 
    
    [SerializeField]
    public TextMesh player_name;
    
    [SerializeField]
    public TextMesh player_id;

    [SerializeField]
    public SpriteRenderer favorite_label;
    /// <summary>
    /// Needs at least two sprites: index 0 marks a favorite and index 1 marks a non-favorite.
    /// </summary>
    [SerializeField]
    public List<Sprite> favorite = new List<Sprite>();

    // Use this for initialization
    void Start () {
        
    
    }
    
    // Update is called once per frame
    void Update () {
    
    }
    public bool FavoriteSprite {
        set {
            // With no label, no list, or fewer than two sprites, the marker is left as it is.
            if(favorite_label == null || favorite == null) {
                return;
            }
            
            if(favorite.Count < 2) {
                return;   
            }
            
            if(value) {
                favorite_label.sprite = favorite[0];
            }
            else {
                favorite_label.sprite = favorite[1];
            }
        }
    }
}
