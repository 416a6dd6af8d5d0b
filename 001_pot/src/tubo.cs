/*
 * Counts open requests on an Animator: the first open sets state 1, and close sets state 2 once
 * the count falls to zero or below.
 */
using UnityEngine;

public class tubo : MonoBehaviour {
    int openCount = 0;

    void stay ()
    {
        GetComponent<Animator>().SetInteger("state", 0);
    }
    void action()
    {
        
    }
    public void open()
    {
        if (openCount == 0)
        {
            GetComponent<Animator>().SetInteger("state", 1);
        }
        ++openCount;
    }
    public void close()
    {
        --openCount;
        if(openCount <= 0){
            GetComponent<Animator>().SetInteger("state", 2);
        }
    }
}
