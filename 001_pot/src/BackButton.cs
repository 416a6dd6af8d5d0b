/*
 * Drives a back button's Animator through a "state" integer, where 0 means hidden and 1 means
 * shown. Assigning the state property only acts when the value differs from the stored one. Any
 * nonzero value calls show, which stores 1, so the property only ever reads back 0 or 1.
 */
using UnityEngine;

public class BackButton : CtrlButton {

    int m_state;

    public int state
    {
        set
        {
            if (m_state != value)
            {
                if (value == 0)
                {
                    hide();
                }
                else
                {
                    show();
                }
            }
        }
        get { return m_state; }
    }

    //-----------------------------------------------------
    /*!	@brief	ボタンの表示	@par
     * 
     */
    public void show()
    {
		m_state = 1;
        // The object is activated first: an inactive animator drops the parameter.
        gameObject.SetActive(true);
        gameObject.GetComponent<Animator>().SetInteger("state", m_state);
    }

    //-----------------------------------------------------
    /*!	@brief	ボタンのひっこめ	@par
     * 
     */
    public void hide()
    {
		// The object is left active, so the animator can play the hide transition.
		m_state = 0;
        gameObject.GetComponent<Animator>().SetInteger("state", m_state);
    }

}
