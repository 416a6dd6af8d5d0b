/*
 * Status overlay for one battle unit, made of an HP bar, a skill bar, a battle level sprite, a
 * player number label and a status icon manager. hpValue and skillValue convert between game
 * values and the bars' value, dividing by hp_max or skill_max on set and multiplying on get. Init
 * tints the HP bar with the colour from AttributeColor. The visible setter toggles the Renderer on
 * each direct child.
 */
using UnityEngine;

public class unitStatusIcon : MonoBehaviour
{
    public enum LevelColor
    {
        red,
        white,
    }

    [SerializeField]
    public BarGage hpBar;

    [SerializeField]
    public BarGage skilBar;

    [SerializeField]
    public SpriteRenderer battleLevel;

    [SerializeField]
    private BattleLevelSprites[] level_sprites;

    [SerializeField]
    private BattleStatusIconManager battle_statsu_icon_manager;

    [SerializeField]
    private Sprite maxLevelSprite;

    /// <summary>
    /// Scale for hpValue: with hp_max 100, setting hpValue to 25 gives the bar 0.25, and reading it
    /// back gives 25.
    /// </summary>
    [SerializeField]
    public float hp_max = 100.0f;

    [SerializeField]
    public float skill_max = 100.0f;

    private bool battle_level_show = true;

    [SerializeField]
    private int battle_level_value;

    [SerializeField]
    private EnumValueLabel player_number;

    public BattleStatusIconManager StatusIconManager
    {
        get { return battle_statsu_icon_manager; }
        set { battle_statsu_icon_manager = value; }
    }

    public void Init(pot.CharaAttributeKind attribute)
    {
        if (hpBar != null)
        {
            hpBar.SetColor(AttributeColor(attribute));
        }
    }

    public bool BattleLevelShow
    {
        set
        {
            battle_level_show = value;
           battleLevel.enabled = battle_level_show;
        }
    }

    /// <summary>
    /// 0～HPMaxの値で取得
    /// </summary>
    /// <value>The hp value.</value>
    public float hpValue
    {
        get { return hpBar.value * hp_max; }
        // No clamping is done here, e.g. setting 150 with hp_max 100 passes 1.5 to the bar.
        set { hpBar.value = value / hp_max; }
    }

    /// <summary>
    /// 0～SkillMaxの値で取得
    /// </summary>
    /// <value>The skill value.</value>
    public float skillValue
    {
        get { return skilBar.value * skill_max; }
        set { skilBar.value = value / skill_max; }
    }

    public int BattleLevelValue
    {
        get { return battle_level_value; }
        set
        {
            battle_level_value = value;
            // Only the first entry of level_sprites supplies level sprites. The value is clamped
            // into its LevelSprite range, e.g. with 10 sprites 12 becomes 9 and -3 becomes 0, and
            // the getter returns the clamped number.
            int sprite_num = 0;
            if (level_sprites[sprite_num].LevelSprite.Length <= battle_level_value)
            {
                battle_level_value = level_sprites[sprite_num].LevelSprite.Length - 1;
            }
            if (battle_level_value < 0) { battle_level_value = 0; }
            battleLevel.sprite = level_sprites[sprite_num].LevelSprite[battle_level_value];
        }
    }

    public void BattleLevelMax(unitStatusIcon.LevelColor color_indent)
    {
        // The enum value indexes level_sprites, so red uses entry 0 and white entry 1;
        // battle_level_value is not changed.
        battleLevel.sprite = level_sprites[(int)color_indent].LevelMaxSprite;
    }

    public int PlayerNumber
    {
        // Does nothing when no label is assigned, whereas the show and hide methods use
        // player_number directly.
        set { if (player_number == null) { return; } player_number.setValue(value); }
    }

    public void PlayerNumberShow()
    {
        player_number.gameObject.SetActive(true);
    }

    public void PlayerNumberHide()
    {
        player_number.gameObject.SetActive(false);
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
    public bool visible
    {
        get
        {
            // The getter does not reflect the setter; it returns true in every case.
            return true;
        }
        set
        {
            // Only immediate children are visited, so renderers on this object or on deeper
            // descendants keep their state.
            for (int i = 0; i < gameObject.transform.childCount; i++)
            {
                Transform child = gameObject.transform.GetChild(i);
                Renderer childRenderer = child.gameObject.GetComponent<Renderer>();
                if (childRenderer != null)
                {
                    childRenderer.enabled = value;
                }
            }
        }
    }

    public static Color AttributeColor(pot.CharaAttributeKind attribute)
    {
        switch (attribute)
        {
            case pot.CharaAttributeKind.Fire: return new Color(0.9f, 0.0f, 0.0f);
            case pot.CharaAttributeKind.Water: return new Color(0.0f, 0.2f, 1.0f);
            case pot.CharaAttributeKind.Wood: return new Color(0.2f, 0.8f, 0.2f);
            case pot.CharaAttributeKind.Light: return new Color(1f, 1f, 0.0f);
            case pot.CharaAttributeKind.Darkness: return new Color(0.8f, 0.0f, 0.8f);
        }
        // Any attribute other than the five listed falls back to white.
        return new Color(1, 1, 1);
    }
}
