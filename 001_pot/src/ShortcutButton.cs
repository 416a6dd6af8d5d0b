/*
 * Draws one shortcut button: a select sprite that pulses while selected, and a short hilight flash
 * on each tap. nextSceneName holds the scene this button targets.
 */
using UnityEngine;

public class ShortcutButton : Control
{
    public SpriteRenderer nomal;
    public SpriteRenderer hilight;
    public SpriteRenderer select;

    public string nextSceneName = "ui_home";

    float time = 0f;

    float time_hilight = 0f;

    protected override void onSelected(bool value)
    {
        if (value)
        {
            SE("17");
            select.enabled = true;
            select.color = new Color(1f, 1f, 1f, 0.5f);
            time = 0f;
        }
        else
        {
            select.enabled = false;
            select.color = new Color(1f, 1f, 1f, 0.5f);
        }
    }

    public override void onUpdate()
    {
        if (this.lf)
        {
            time = (time + Time.deltaTime) % 1.0f;
            
            // Alpha runs from 0.5 up to 1 and back each second: time 0 gives 0.5, and time 0.5
            // gives sin(π/2)/2+0.5 = 1.
            float f = Mathf.Sin(Mathf.PI * time) / 2.0f + 0.5f;

            select.color = new Color(1f, 1f, 1f, f);
        }

        if (this.hilight.enabled)
        {
            time_hilight += Time.deltaTime;

            // The flash lasts a quarter second after onTaped resets time_hilight.
            if (time_hilight >= 0.25f)
                this.hilight.enabled = false;
        }

    }

    public override void onTaped(Control sender, Vector2 pos, Vector2 dif)
    {
        this.hilight.enabled = true;
        time_hilight = 0f;

        base.onTaped(sender, pos, dif);
    }

}
