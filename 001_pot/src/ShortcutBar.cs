/*
 * Runs a bar of shortcut buttons and reports the tapped button's target scene through onSelect.
 * onStart hooks onTaped to every button's tap event. onTaped highlights only the tapped button and
 * raises onSelect, but it ignores taps that come within half a second of the last accepted one.
 * Each tap also turns on box_collider_control, and onUpdate turns it off again when a shared
 * countdown runs out.
 */
using UnityEngine;

public class ShortcutBar : Control
{
    public enum eItem
    {
        home,
        battle,
        doll,
        summon,
        shop,
        friend,
        menu,
        none
    }

    public delegate void SBEvent(object sender, string nextScene);

    public SBEvent onSelect;

    [SerializeField]
    private ShortcutButton[] items;

    [SerializeField]
    private BoxCollider2D box_collider_control;


    eItem m_selected;


    static float box_collider_delay = 0.5f;
    /// <summary>
    /// Static, so one countdown is shared by every ShortcutBar instance.
    /// </summary>
    static float box_collider_timer;


    /// <summary>
    /// Starts at 0.5, so taps in the first half-second after creation are ignored as well.
    /// </summary>
    float delayTime = 0.5f;

    public eItem selected
    {
        get { return m_selected; }
        set
        {
            foreach (var o in items)
                o.Selected = false;

            m_selected = value;

            // Values past the last button leave every button deselected: with seven buttons, none
            // is index 7, which is not < 7.
            if ((int)value < items.Length)
                items[(int)value].Selected = true;
        }
    }

    public override void onStart()
    {
        foreach (var o in items)
            o.controlOnTaped += this.onTaped;
    }

    public override void onUpdate()
    {
        if (delayTime >= 0f)
        {
            delayTime -= Time.deltaTime;
            if (delayTime < 0f)
                delayTime = 0f;
        }

        // The timer counts down only while the collider is on. Once it is at or below zero, the
        // else branch zeroes it and disables the collider.
        if (box_collider_timer > 0f && this.box_collider_control.enabled)
        {
            box_collider_timer -= Time.deltaTime;
        }
        else
        {
            box_collider_timer = 0f;
            this.box_collider_control.enabled = false;
        }
    }

    public override void onTaped(Control sender, Vector2 pos,Vector2 dif)
    {
        box_collider_timer = box_collider_delay;
        this.box_collider_control.enabled = true;

        // The collider refresh above runs even for ignored taps; only the selection is throttled.
        if (delayTime > 0f) return;

        delayTime = 0.5f;

        var sc = sender as ShortcutButton;

        if (sc == null)
            return;

        foreach (var o in items)
            o.Selected = false;

        // m_selected is not changed here, so the selected getter still returns its earlier value.
        sc.Selected = true;

        if (onSelect != null)
            onSelect(sender.gameObject, ((ShortcutButton)(object)sender).nextSceneName);

    }


    public void hide()
    {
        gameObject.SetActive(false);
    }

    public void show()
    {
        gameObject.SetActive(true);
    }
}
