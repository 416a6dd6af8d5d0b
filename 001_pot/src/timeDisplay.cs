/*
 * Shows the time left until the user's stamina time as sprite digits beside a colon. Each Update
 * compares pot.UsrData.Status.staminaDateTime with ui_root's current time. Once that time is
 * reached, every part is hidden; before then, one minutes digit and two seconds digits are picked
 * from sprites by digit value. The colon's alpha follows a cosine of the current millisecond,
 * opaque near each whole second and fading to zero at 500 ms.
 */
using UnityEngine;
using System;

public class timeDisplay : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer ato;

    [SerializeField]
    private SpriteRenderer minuets_100;
    [SerializeField]
    private SpriteRenderer minuets_10;
    [SerializeField]
    private SpriteRenderer minuets_1;
    [SerializeField]
    private SpriteRenderer sec_10;
    [SerializeField]
    private SpriteRenderer sec_1;
    [SerializeField]
    private SpriteRenderer colon;
	
	[SerializeField]
	private Sprite[] sprites;


    /// <summary>
    /// Reads the stamina time directly from user data; the setter discards its value.
    /// </summary>
    [SerializeField]
    public DateTime TargetTime
    {
        get
        {
            return pot.UsrData.Status.staminaDateTime;
        }
        set
        {
        }
    }

	void Awake()
	{
	}
	
	void Start()
	{
	}
	
	void Update()
    {
        DateTime nowTime = ui_root.instance.GetNowTime();
        TimeSpan diff = pot.UsrData.Status.staminaDateTime - nowTime;


        // TotalHours <= 0 holds exactly when the remaining span is zero or negative.
        if (diff.TotalHours <= 0)
        {
            this.minuets_100.sprite=null;
            this.minuets_10.sprite=null;

            // While hidden, the digits are reset to the zero sprite.
            this.minuets_1.sprite = sprites[0];
            this.sec_10.sprite = sprites[0];
            this.sec_1.sprite = sprites[0];

            this.minuets_100.enabled = false;
            this.minuets_10.enabled = false;
            this.minuets_1.enabled = false;
            this.sec_10.enabled = false;
            this.sec_1.enabled = false;
            this.colon.enabled = false;
            this.ato.enabled = false;

        }
        else
        {
            this.minuets_1.enabled = true;
            this.sec_10.enabled = true;
            this.sec_1.enabled = true;
            this.colon.enabled = true;
            this.ato.enabled = true;

            this.minuets_1.sprite = sprites[(int)diff.TotalMinutes%5];
            // e.g. with 47 seconds left, sec_10 gets sprites[4] and sec_1 gets sprites[7].
            this.sec_10.sprite = sprites[diff.Seconds / 10 % 10];
            this.sec_1.sprite = sprites[diff.Seconds % 10];
        }


        //1000ms経過で1サイクル。
        this.colon.color = new Color(1, 1, 1,
            Mathf.Clamp((Mathf.Cos(nowTime.Millisecond * Mathf.PI * 2 / 1000) + 1.0f) / 1.5f, 0, 1));
       

        

	}
}
