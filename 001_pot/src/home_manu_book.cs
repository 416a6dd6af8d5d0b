/*
 * Drives a flickable menu book that cycles through item pages. Flicks and taps on the item sprite
 * are routed to this control. flickLeft and flickRight set the Animator state to -1 or 1, and
 * onChanged sets it back to 0. onChangePage swaps the item sprite, title, info text and an
 * optional spawned quest object, wrapping the page index at both ends.
 */
using UnityEngine;

public class home_manu_book : Control {

    [SerializeField] SpriteRenderer menuBook;
    [SerializeField] SpriteRenderer menuItem;
    [SerializeField] SpriteRenderer menuText;
    [SerializeField] GameObject menuInfo;
    [SerializeField] TextMesh menuInfo_text;

    [SerializeField] Sprite[] items;
    [SerializeField] Sprite[] itemTitles;
    [SerializeField] GameObject[] quest_items;

    [SerializeField] Transform item_anim;

    /// <summary>
    /// Starts at 1, so Init shows the second page first.
    /// </summary>
    int page = 1;

    string[] page_text;

    public void flickLeft()
    {
        this.gameObject.GetComponent<Animator>().SetInteger("state", -1);
    }

    public void flickRight()
    {
        this.gameObject.GetComponent<Animator>().SetInteger("state", 1);
    }

    public void Init()
    {
        page_text = new string[3];
        if (pot.MstData.LibraryHomeTextData!=null) {
            page_text[0] = pot.MstData.LibraryHomeTextData.Get("ht_e1").Sentence;
            page_text[1] = pot.MstData.LibraryHomeTextData.Get("ht_q1").Sentence;
            page_text[2] = pot.MstData.LibraryHomeTextData.Get("ht_g1").Sentence;
            if (menuInfo_text!=null) {
                menuInfo_text.text = page_text[this.page];
            }
        }
        // Called with 0 so the current page's sprites are applied without moving.
        onChangePage(0);
    }

    public override void onStart() {
        // Routes flicks and taps on the item sprite's own Control to this book's handlers.
        menuItem.gameObject.GetComponent<Control>().controlOnFlicked = new Control.controlTouchEvent(this.onFlicked);
        menuItem.gameObject.GetComponent<Control>().controlOnTaped = new Control.controlTouchEvent(this.onTaped);
        base.onStart();
    }

    public override void onTaped(Control sender, Vector2 pos, Vector2 dif) {
        if (controlOnTaped != null) {
            controlOnTaped(sender, pos, dif);
        }
    }

    public override void onFlicked(Control sender, Vector2 pos, Vector2 dif) {
        // The spawned quest object is hidden as soon as a flick arrives, before the base handling
        // runs.
        if(quest_object!=null) {
            quest_object.SetActive(false);
        }
        base.onFlicked(sender, pos, dif);
    }

    GameObject quest_object = null;
    public void onChangePage(int lr)
    {
        this.page += lr;

        // Wraps around: with three items, page -1 becomes 2 and page 3 becomes 0.
        if (page < 0) {
            page = items.Length - 1;
        }
        if (page >= items.Length) {
            page = 0;
        }

        menuItem.enabled = true;
        menuItem.sprite = items[this.page];
        menuText.sprite = itemTitles[this.page];
        if (this.page_text!=null) {
            menuInfo_text.text = page_text[this.page];
        }
        if (this.quest_items != null) {
            menuInfo_text.text = page_text[this.page];
        }
        // When quest_items covers this page, the previous quest object is destroyed first. If the
        // page has its own quest object, it is spawned under item_anim and the plain item sprite
        // is hidden.
        if (this.quest_items != null && this.quest_items.Length > this.page) {
            if (quest_object != null) {
                GameObject.Destroy(quest_object);
                quest_object = null;
            }
            if(this.quest_items[this.page] != null)  {
                quest_object = GameObject.Instantiate(quest_items[this.page]) as GameObject;
                quest_object.transform.parent = item_anim;
                quest_object.transform.localPosition = Vector3.zero;
                menuItem.enabled = false;
            }
        }
    }

    public void onChanged()
    {
        this.gameObject.GetComponent<Animator>().SetInteger("state", 0);
    }
}
