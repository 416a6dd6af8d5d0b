/*
 * Shows a screen's title plate and drives its Animator through an integer "state" parameter, while
 * Update copies the name of the current clip back into _state each frame. A show request made
 * while the plate is idle hides every plate variant, reveals the first one, fills in its sprite or
 * text and starts the show animation. A request made at any other state is queued and the hide
 * animation plays instead. Update replays the queued request once the "menu_plate_none" clip is
 * current. Tap handlers set through the properties are copied onto every variant, but the getters
 * read only the first variant.
 */
using UnityEngine;

public class MenuPlate : MonoBehaviour {
	private eState _state;
	public eState state
	{
		set
		{
			_state = value;
		}
		get
		{
			return _state;
		}
	}
	[SerializeField]
	private TextMesh textMesh;
	[SerializeField]
	private Animator animator;
	
    [SerializeField]
    private __menuPlate[] menuPlates;

    /// <summary>
    /// The setter gives the handler to each variant that has a back button, so the same handler
    /// fires whichever variant is visible. The getter reads only menuPlates[0].
    /// </summary>
    public Control.Event onBackButtonTaped{
		set {
            foreach (__menuPlate plate in menuPlates) {
                if (plate.back != null) plate.back.onTapedEvent = value;
            }
		}
		get {
            return this.menuPlates[0].back.onTapedEvent;
		}
	}

	public Control.Event onSortButtonTaped{
		set {
            foreach (__menuPlate plate in menuPlates) {
                if (plate.sort != null) plate.sort.onTapedEvent = value;
            }
		}
		get {
            return this.menuPlates[0].sort.onTapedEvent;
		}
	}

	/// <summary>
	/// Write-only, like the reciptAll and gacha properties below. Variants without this button are
	/// skipped.
	/// </summary>
	public Control.Event onRemoveButtonTaped{
		set {
            foreach (__menuPlate plate in menuPlates) {
                if (plate.remove != null) plate.remove.onTapedEvent = value;
            }
        }
	}

	public Control.Event onRecipAllButtonTaped{
		set {
            foreach (__menuPlate plate in menuPlates) {
                if (plate.reciptAll != null)plate.reciptAll.onTapedEvent = value;
            }
        }
	}
	
	public Control.Event onGachaButtonTaped{
		set {
            foreach (__menuPlate plate in menuPlates) {
                if (plate.gacha != null) plate.gacha.onTapedEvent = value;
            }
        }
	}

	/// <summary>
	/// The getter reads only the first variant, while the setter writes the same sprite into every
	/// variant.
	/// </summary>
	public Sprite textSprite{
		get { return this.menuPlates[0].text; }
		set {
            foreach (__menuPlate menuPlate in menuPlates) {
                menuPlate.text = value;
            }
		}
	}
	
	private float width = 33.7f;
	private float left = -24f;
	
	/// <summary>
	/// Derives the left offset from the width of the text renderer's bounds and the text's local x.
	/// The result is stored in left and also returned.
	/// </summary>
	private float calcLeft(){
		Bounds bounds = textMesh.renderer.bounds;
		left = -24f - (textMesh.transform.localPosition.x - bounds.size.x) - 3.2f;
		return left;
	}
	
	public string text{
		get { return this.textMesh.text; }
		set {
			textMesh.text = value;
		}
	}
	
	/// <summary>
	/// The type argument is only kept in nextType for a queued request; the idle path ignores it.
	/// Example: called while in stay, this stores the sprite and plays hide. When Update later sees
	/// menu_plate_none, it calls this method again, and that call takes the idle path.
	/// </summary>
	public void show (Sprite sprite,int type) {
		if(state == eState.none){
		
            foreach (__menuPlate menuPlate in menuPlates) {
                menuPlate.hide();
            }
            this.menuPlates[0].show();
			
			textSprite = sprite;
			
		    animator.SetInteger("state",(int)eState.show);
            return;
		}
		nextSprite = sprite;
		nextType = type;
		animator.SetInteger("state",(int)eState.hide);
    }
	
	public void show (string text) {
		if(state == eState.none){
			
            foreach (__menuPlate menuPlate in menuPlates) {
                menuPlate.hide();
            }
            this.menuPlates[0].show();
			// The sprite is cleared on every variant so the text is shown instead of an old title
			// image.
			textSprite = null;
			this.text = text;

			animator.SetInteger("state",(int)eState.show);
            return;
		}
		nextText = text;
		animator.SetInteger("state",(int)eState.hide);
	}
	
	/// <summary>
	/// Replays the show animation without changing the plate's content.
	/// </summary>
	public void show () {
		animator.SetInteger("state",(int)eState.show);
	}

	public void hide () {		
		animator.SetInteger("state",(int)eState.hide);
	}
		
	void Start() {
	}

	private Sprite nextSprite;
	private int nextType;
	private string nextText;
	/// <summary>
	/// Reads only the first clip on layer 0. An unrecognised clip name leaves _state unchanged.
	/// </summary>
	void Update() {
		
		AnimationInfo[] info = animator.GetCurrentAnimationClipState(0);
		if(info.Length > 0){
			switch(info[0].clip.name){
			case "menu_plate_none":
				_state = eState.none;
				// Only Update changes _state, so both replays below take the idle path. If a
				// sprite and a text are both queued, the text call runs second and clears the
				// sprite. Clearing the queued value stops it from replaying on every frame spent
				// in the none clip.
				if(nextSprite != null){
					show(nextSprite,nextType);
					nextSprite = null;
				}
				if(nextText != null){
					show(nextText);
					nextText = null;
				}
			break;
			case "menu_plate_show":
				_state = eState.show;
			break;
			case "menu_plate_stay":
				_state = eState.stay;
			break;
			case "menu_plate_hide":
				_state = eState.hide;
			break;
			}
		}
	}
	
	/// <summary>
	/// The int values are written to the animator's "state" parameter, and the four names match the
	/// clips that Update recognises.
	/// </summary>
	public enum eState{
		none,
		show,
		stay,
		hide
	}
}
