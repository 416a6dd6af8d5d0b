/*
 * Owns at most one BattleWindow at a time and ties it to the tower character it was opened for.
 * AddWindow replaces any open window, places it beside the character and refreshes its orbs; each
 * doUpdate call then either forwards a finished dialog's result through onSkillActive or
 * onTowerDelete and destroys the window, or refreshes its button and checks whether it should
 * close. skillCheckEvent is called with no null check, so it must be assigned before AddWindow or
 * doUpdate, and Init must supply the map data used for positioning.
 */
using UnityEngine;
using System.Collections.Generic;
using Calrivio;

public class BattleWindowManager : MonoBehaviour
{
    [SerializeField]
    private GameObject battleWindowPrefab;

    [SerializeField]
    private Camera mapCameraObject;
    public Camera uiCamera
    {
        get { return (ui_root.instance.controlCamera); }
    }
    private BattleWindow battle_window = null;
    public delegate bool isSkillCheck(BaseCharaPrefab bcp);
    public isSkillCheck skillCheckEvent;
    public delegate void DpOrbCheck(List<SkillOrb> check_list);

    public delegate void SkillActive(BaseCharaPrefab bcp);
    public delegate void TowerDelete(BaseCharaPrefab bcp);
    public SkillActive onSkillActive;
    public TowerDelete onTowerDelete;
    private TowerCharaPrefab chara_prefab = null;
    public TowerCharaPrefab CharaPrefab { get { return (chara_prefab); } }
    private ResMap res_map_data;

    /// <summary>
    /// Set when a window opens so the release of the touch that opened it does not close it at
    /// once.
    /// </summary>
    private bool add_window = false;
    private bool isTutorial = false;

    public void Init( ResMap map_data)
    {
        res_map_data = map_data;
    }

    public void GameRefresh()
    {
        DeleteWindow();
    }
    public void GamePauseRefresh()
    {
        DeleteWindow();
    }
    public void AddWindow(ref TowerCharaPrefab bcp,List<SkillOrb> check_list)
    {
        if (battle_window != null) { DeleteWindow(); }
        
        Debug.Log("createBattleWindow");
        battle_window = BattleWindow.show(battleWindowPrefab, bcp, skillCheckEvent(bcp), bcp.isSkillUsages);
        battle_window.transform.parent = this.transform;
        this.chara_prefab = bcp;
        if (chara_prefab != null) { chara_prefab.BattleWindowShowEvent(); }
        onDpOrbUpdate(check_list);
        PosUpdate();
        add_window = true;
    }
    public void TutorialAddWindow(ref TowerCharaPrefab bcp, List<SkillOrb> check_list)
    {
        isTutorial = true;
        AddWindow(ref bcp, check_list);
    }
    /// <summary>
    /// Starts the dialog's close animation instead of destroying it; doUpdate destroys it once
    /// isEnd is set. Returns early when closing is already under way.
    /// </summary>
    public void CloseWindow()
    {
        if(battle_window != null)
        {
            if (battle_window.AnimeState == CommonDialog.eStatus.close_out || battle_window.isEnd == true) { return; }
            battle_window.Close();
        }

        if (chara_prefab != null)
        {
            chara_prefab.BattleWindowHideEvent();
        }
    }
    public void DeleteWindow()
    {
        if (battle_window != null)
        {
            battle_window.destroy();
            battle_window = null;
        }
        if (chara_prefab != null)
        { chara_prefab.BattleWindowHideEvent(); }
    }
    /// <summary>
    /// Deletes only when the window belongs to the given character, so removing another character
    /// leaves it open.
    /// </summary>
    public void DeleteWindow(BaseCharaPrefab bcp)
    {
        if (chara_prefab != null && chara_prefab == bcp)
        {
            DeleteWindow();
        }
    }
    /// <summary>
    /// Places the window 0.5 above and 1.5 right of the character, then converts map-camera screen
    /// coordinates into UI-world ones. When location.x minus 1 reaches ViewSize.x / 64, an extra
    /// offset pulls it back: ViewSize.x 640 and location.x 12 give 11 &gt;= 10, so x moves 1.5 +
    /// (10 - 11) = 0.5.
    /// </summary>
    public void PosUpdate()
    {
        if (battle_window == null) { return; }

        Vector3 wPos = chara_prefab.gameObject.transform.position;
        wPos.y += 0.5f;
        if (res_map_data.Attribute.ViewSize.x / 64f <= (chara_prefab.location.x - 1))
        {
            wPos.x += 1.5f;
            wPos.x += ((float)res_map_data.Attribute.ViewSize.x / 64f) - (chara_prefab.location.x - 1);
        }
        else
        {
            wPos.x += 1.5f;
        }

        battle_window.transform.localPosition = mapCameraObject.camera.WorldToScreenPoint(wPos);
        battle_window.transform.position = uiCamera.ScreenToWorldPoint(battle_window.transform.position);
    }
    public void windowShowUpdate()
    {
        if (battle_window == null) { return; }
        if (battle_window.AnimeState == CommonDialog.eStatus.close_out || battle_window.isEnd == true) { return; }

        // A dead or missing character closes the window; outside the tutorial, a touch released
        // outside the window's collider closes it too.
        if (chara_prefab == null || chara_prefab.isDead == true)
        {
            CloseWindow();
        }
        else if (isTutorial == false)
        {
            Calrivio.peripheral.Touch touch = Calrivio.peripheral.Touch.Instance;

            if (touch.isReleased(0))
            {
                if (add_window == true) { add_window = false; }
                else
                {
                    if (isTpaedButton() == false)
                    {
                        CloseWindow();
                    }
                }
            }
        }
    }
    public void doUpdate()
    {
        if (battle_window != null)
        {
            if (battle_window.isEnd == true)
            {
                // Results other than ok and cansel only delete the window.
                switch (battle_window.result)
                {
                    case CommonDialog.eResult.ok: onSkillActive(this.chara_prefab); break;
                    case CommonDialog.eResult.cansel: onTowerDelete(this.chara_prefab); break;
                    case CommonDialog.eResult.yes:  break;
                }
                DeleteWindow();
            }
            else
            {
                battle_window.doUpdate(skillCheckEvent(this.chara_prefab));
                windowShowUpdate();
            }
        }
    }

    public bool isWindow()
    {
        if (battle_window == null) { return (false); }
        return (true);
    }
    /// <summary>
    /// Tests the first touch's position, turned into UI world space, against the window's hit
    /// collider.
    /// </summary>
    public bool isTpaedButton()
    {
        if (battle_window == null) { return (false); }

        Calrivio.peripheral.Touch touch = Calrivio.peripheral.Touch.Instance;

        Vector2 pos = uiCamera.ScreenToWorldPoint(touch.getPosition(0));
        if (battle_window.HitCollider.OverlapPoint(pos))
        { return (true); }
        return (false);
    }

    public void onDpOrbUpdate(List<SkillOrb> check_list)
    {
        if (battle_window == null) { return; }
        battle_window.LampturnCheck(check_list);
    }
}
