/*
 * Scrolls a text mesh from right to left across a sprite frame in a repeating cycle. Setting Text
 * resets the count and places the text at the frame's right edge in the fast phase. Each onUpdate
 * moves the text quickly until it reaches the x it had at Awake. The Stop coroutine then holds it
 * for 3.5 seconds before a slow crawl. Once the text is fully past the frame's left edge, it jumps
 * back to the right, increments count and starts fast again.
 */
using UnityEngine;
using System.Collections;
public class Telop : Control
{
    [SerializeField]
    private GameObject telopBase;
    [SerializeField]
    private GameObject telopText;

    // スクロール速度
    private float highSpeed = 2.5f;
    private float lowSpeed = 0.1f;
    // カウント
    private int count = 0;

    /// <summary>
    /// Local x of the text captured in Awake; the fast phase ends when the text comes back to this
    /// x.
    /// </summary>
    private float posX;
    public string Text
    {
        get
        {
            return telopText.GetComponent<TextMesh>().text;
        }
        set
        {
            telopText.GetComponent<TextMesh>().text = value;

            count = 0;
            resetScroll();
        }
    }
    public int Count
    {
        get { return count; }
    }

    // ループ状態判定
    // 一通り２回流れたらループ終了
    public bool LoopChange
    {
        // Becomes true once the text has wrapped out of the frame two times since the last Text
        // assignment.
        get { return count >= 2; }
    }

    private void Awake()
    {
        posX = this.telopText.gameObject.transform.localPosition.x;
    }



    internal enum ePhase
    {
        _none_,
        high_speed,
        stop,
        low_speed
    }

    ePhase m_phase;


    // 継承したControlクラスのonUpdateをオーバーライド
    public override void onUpdate()
    {
        // スクロール更新
        updateTextScroll();
    }

    private void updateTextScroll()
    {
        // サイズを取得
        Vector2 size = telopText.GetComponent<MeshRenderer>().bounds.size;

        // 現在のwx座標を取得
        Vector3 pos = this.telopText.transform.localPosition;

        switch (m_phase)
        {
            case ePhase.high_speed:
                pos.x -= highSpeed;
                // The phase changes to stop before the coroutine starts, so this branch runs only
                // once per pass and queues a single Stop.
                if (pos.x <= posX)
                {
                    m_phase = ePhase.stop;
                    // Started by name so that resetScroll can cancel it with StopCoroutine using
                    // the same name.
                    this.StartCoroutine("Stop");
                }
                break;
            case ePhase.stop:
                break;
            case ePhase.low_speed:
                pos.x -= lowSpeed;
                break;
        }


        // 表示枠(SpriteRenderer)から出たら
        // 座標を右にリセットしてスクロールし続ける
        if (pos.x + size.x < telopBase.GetComponent<SpriteRenderer>().bounds.min.x)
        {
            pos.x = telopBase.GetComponent<SpriteRenderer>().bounds.max.x;
            count++;
            m_phase = ePhase.high_speed;
        }

        // wx座標を更新
        this.telopText.transform.localPosition = pos;
    }

    private IEnumerator Stop()
    {
        yield return new WaitForSeconds(3.5f);
        m_phase = ePhase.low_speed;
    }

    // スクロールリセット
    private void resetScroll()
    {
        Vector3 pos = this.telopText.transform.localPosition;
        pos.x = telopBase.GetComponent<SpriteRenderer>().bounds.max.x;
        this.telopText.transform.localPosition = pos;
        m_phase = ePhase.high_speed;
        // Cancelling a pending Stop keeps a pause from the previous text from switching the new
        // text to slow speed.
        this.StopCoroutine("Stop");
    }

    public void hide()
    {
        this.gameObject.SetActive(false);
    }

    public void show()
    {
        this.gameObject.SetActive(true);
    }
}
