/*
 * Dialog shown for a selected tower character, with a skill button and an orb display. show
 * instantiates it, runs Init, sets the button from the current skill state and then initialises
 * the orb manager with the character's attribute and orb cost. The manager calls doUpdate again
 * each frame to keep the button in step.
 */
using UnityEngine;
using System.Collections.Generic;
using calrivio.math;
using Calrivio.peripheral;

public class BattleWindow : CommonDialog
{
    [SerializeField]
    private BoxCollider2D hit_collider;
    public BoxCollider2D HitCollider
    {
        get { return (hit_collider); }
    }
    [SerializeField]
    private DpOrbManager dp_orb_manager;
    private bool skill_button_show = true;
    /// <summary>
    /// Write-only: showing or hiding toggles the first dialog button and the orbs together.
    /// </summary>
    private bool SkillButtonShow
    {
        set
        {
            skill_button_show = value;
            buttons[0].gameObject.SetActive(value);
            dp_orb_manager.OrbShow = value;
        }
    }

    public static BattleWindow show(GameObject prefab, BaseCharaPrefab bcp, bool skillActive,bool skillUsed)
    {
        GameObject go = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
        BattleWindow window = go.GetComponent<BattleWindow>();
        window.Init(bcp, skillUsed);
        window.doUpdate(skillActive);
        window.dp_orb_manager.Init(bcp.getCharaParameter().attribute,bcp.SpendSkillOrbSelf);
        return (window);
    }

    public void Init(BaseCharaPrefab bcp,bool skillUsed)
    {
        if (bcp == null)
        {
            Debug.LogError("BattleWindow.Init()");
            return;
        }

        SkillButtonShow = skillUsed;
        if (bcp.getBaseData().charaParameter.usrUnit.Skill != null)
        {
            ValueText.text = string.Format("スキル：\n発動確認",bcp.getBaseData().charaParameter.usrUnit.Skill.SkillName);
        }
        ValueText.text = string.Format("コスト +{0}", PlayerConst.CostAdd(bcp.getCharaParameter().cost));
    }

    /// <summary>
    /// Only while the skill button is shown: when the skill is usable the button carries ok and is
    /// active, otherwise it carries cancel and is greyed.
    /// </summary>
    public void doUpdate(bool skillActive)
    {
        if (skill_button_show == true)
        {
            if (skillActive == false)
            {
                buttons[0].Id = eDialogID.cancel;
            }
            else
            {
                buttons[0].Id = eDialogID.ok;
            }

            buttons[0].Grayed = !skillActive;
        }
   }
    
    public void LampturnCheck(List<SkillOrb> check_list)
    {
        dp_orb_manager.LampturnCheck(check_list);
    }
}
