/*
 * A stage button whose sprite follows a locked, open or clear state, and whose label shows a stage
 * title from the quest bundle. onStart reapplies the serialized state so the sprite matches it,
 * then hands the label's input events to this button's handlers and finally runs the base start.
 */
using UnityEngine;

public class stageIcon : TextButton {

	public enum eState
	{
		locked,
		open,
		clear,
	};

    [SerializeField]
    private Control label;

	[SerializeField]
	private Sprite[] icons;

	[SerializeField]
	private eState _state;

	public Sprite sprite
	{
		get { return GetComponent<SpriteRenderer> ().sprite; }
		set { GetComponent<SpriteRenderer> ().sprite = value; }
	}

	public eState state
	{
		get { return _state; }
		set 
		{
			_state = value;
			// icons is indexed by the enum value, so it needs sprites at 0, 1 and 2 for locked,
			// open and clear.
			sprite = icons[(int)_state];
		}
	}

    /// <summary>
    /// ステージのID
    /// </summary>
    /// 
    public int stageId
    {
        get { return this.Id; }
        set
        {
            this.Id = value;

            // An id of zero or below is stored, but no title is loaded for it.
            if (this.Id <= 0)
            {
                return;
            }

            // e.g. stageId 12 loads the sprite named qstage_012 from the quest bundle.
            string path = string.Format("qstage_{0}", value.ToString("000"));

            if (label != null)
            {
                ((Control)label).gameObject.GetComponent<SpriteRenderer>().sprite = 
                    RuntimeData.GetBundle("quest").Load(path, typeof(Sprite)) as Sprite;
            }
         }
    }


    /// <summary>
    /// NEWの表示非表示
    /// </summary>
    /// 
    [SerializeField]
    private GameObject new_object;
    public bool NewShow
    {
        set { new_object.SetActive(value); }
    }


    public override void onStart()
	{
        this.state = _state;

		// Plain assignment replaces any handlers already set on the label, so input on the label
		// acts as input on this icon.
		label.controlOnTaped    = this.onTaped;
        label.controlOnPressed  = this.onPressed;
        label.controlOnReleased = this.onReleased;
        label.controlOnMoved    = this.onMoved;

        base.onStart();
	}
}
