/*
 * One row of the map list: a plate with a title sprite, stamina and wave numbers, and a mark that
 * shows clear or new. Setting MapID stores the id and chooses the mark from the user's clear data.
 * onUpdate then pulses the mark's alpha every frame. size reports the plate sprite's bounds, which
 * questMapSelect uses to stack rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class stageLabel : TextButton
{
    [SerializeField]
    private Control plate;

    [SerializeField]
    private SpriteRenderer title;

    [SerializeField]
    private number_3 staminaNum;

    [SerializeField]
    private number_3 waveNum;

    [SerializeField]
    private SpriteRenderer clear_mark;

    /// <summary>
    /// Index 0 holds the clear sprite and index 1 the new sprite; both mark and ClearMark rely on
    /// this order.
    /// </summary>
    [SerializeField]
    private List <Sprite> mark_sprites;

    public enum MarkKind
    {
        None,
        New,
        Clear
    }

    private MarkKind m_mark;
    public MarkKind mark
    {
        get { return m_mark; }
        set
        {
            m_mark = value;
            // None hides the mark object, while Clear and New show it with their own sprite.
            switch ( m_mark )
            {
                case MarkKind.None:
                    clear_mark.gameObject.SetActive(false);
                    break;
                case MarkKind.Clear:
                    clear_mark.gameObject.SetActive(true);
                    clear_mark.sprite = mark_sprites[0];
                    break;
                case MarkKind.New:
                    clear_mark.gameObject.SetActive(true);
                    clear_mark.sprite = mark_sprites[1];
                    break;
            }
        }
    }

    /// <summary>
    /// Swaps only the sprite and leaves the mark state and its visibility as they are; true picks
    /// the clear sprite and false the new sprite.
    /// </summary>
    public bool ClearMark
    {
        set
        {
            if (clear_mark == null || mark_sprites == null)
            {
                return;
            } 
            if (value == true)
            {
                clear_mark.sprite = mark_sprites[0];
            }
            else
            {
                clear_mark.sprite = mark_sprites[1];
            }
        }
    }

    private int r_map_id;
    public int RefMapID
    {
        get{ return r_map_id;}
        set{ r_map_id = value;}
    }

    private int stage_id = 0;
    public int StageID
    {
        get { return stage_id; }
        set { stage_id = value; }
    }

    public int MapID
    {
        get { return this.Id; }
        set
        {
            this.Id = value;

            // Cleared is checked first, so a map that is both cleared and new gets the clear mark.
            if (pot.UsrData.StageClear.isCleared(Id))
            {
                mark = MarkKind.Clear;
            }
            else if (pot.UsrData.StageClear.isNew(Id))
            {
                mark = MarkKind.New;
            }
            else
            {
                mark = MarkKind.None;
            }
        }
    }

    /// <summary>
    /// 板のサイズ
    /// </summary>
    public Vector2 size
    {
        // Reads the sprite's own bounds, so the plate's transform scale is not included.
        get { return plate.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.size; }
    }

    /// <summary>
    /// 背景スプライト
    /// </summary>
    public Sprite bgSprite
    {
        get { return plate.gameObject.GetComponent<SpriteRenderer>().sprite; }
        set { plate.gameObject.GetComponent<SpriteRenderer>().sprite = value; }
    }

    /// <summary>
    /// タイトルスプライト
    /// </summary>
    public Sprite titleSprite
    {
        get { return title.sprite; }
        set { title.sprite = value; }
    }

    /// <summary>
    /// スタミナ
    /// </summary>
    public int stamina
    {
        get { return staminaNum.value; }
        set { staminaNum.value = value; }
    }

    /// <summary>
    /// 回数
    /// </summary>
    public int wave
    {
        get { return waveNum.value; }
        set { waveNum.value = value; }
    }

	public override void onStart()
	{
        base.onStart();
	}

    /// <summary>
    /// alpha climbs from 0 to 1 + wait_time and then falls back to 0.
    /// </summary>
    bool alphaCheck = true;
    float alpha = 0;
    float wait_time = 0.5f;//一度完全に不透明にしてから反転するまで

	
	public override void onUpdate()
	{
        // With wait_time 0.5, one cycle lasts about 3 seconds: 1.5 up and 1.5 down, with the mark
        // fully opaque for about one second around the peak.
        if (alphaCheck == true)
        {
            alpha += Time.deltaTime;
            if (alpha >= (1+wait_time))//wait_timeを多くしてからalphaCheck = false;した方が,deltatimeによって、1への到達が変わってうまくいかなかった
            {
                alphaCheck = false;
            }
        }
        else
        {
            alpha -= Time.deltaTime;
            if (alpha <= 0)
            {
                alphaCheck = true;
            }
        }
        AlphaChange(alpha);

        base.onUpdate();
	}

    public void AlphaChange(float a)
    {
        if (clear_mark == null)
        {
            return;
        }
        // Keeps the mark's RGB and replaces only its alpha.
        clear_mark.color = new Color(clear_mark.color.r,clear_mark.color.g,clear_mark.color.b,a);
    }
}
