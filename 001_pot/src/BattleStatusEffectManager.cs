/*
 * Keeps the status effects attached to one character and turns them into that character's stats.
 * Effects are not removed on the spot: release calls mark them with the erase phase, and
 * doUpdate's release pass later removes every marked or null entry and recalculates once. Each
 * append or clear triggers StatusEffectReCalculate, which folds every live effect into one ratio
 * total and one direct total, applies them to the doll, and passes the whole list to the icon
 * manager event. Init must run first, since the recalculation calls StatusNumUpdate on the doll it
 * sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleStatusEffectManager {
    public enum ePhase
    {
        _none_,
        main
    }

    public BattleStatusIconManager.SetBattleStatusEffectList onIconManagerListSetEvent;

    private List<BattleStatusEffect> data = new List<BattleStatusEffect>();
    public List<BattleStatusEffect> Data { get { return (data); } }
    /// <summary>
    /// Counts only live effects, so entries already marked erase but not yet removed by the release
    /// pass are left out and Data.Count can be larger.
    /// </summary>
    public int DataCount
    {
        get
        {
            int ret = 0;
            foreach (BattleStatusEffect itr in data)
            {
                if (itr == null) { continue; }
                if (itr.Phase == BattleStatusEffect.EPhase.erase) { continue; }
                ret++;
            }
            return (ret);
        }
    }

    private BaseCharaPrefab self_doll = null;
    public void Init(BaseCharaPrefab bcp)
    {
        self_doll = bcp;
    }
    public void DataClear()
    {
        foreach (BattleStatusEffect itr in data)
        {
            if (itr == null) { continue; }
            itr.Phase = BattleStatusEffect.EPhase.erase;
        }
        StatusEffectReCalculate(ref self_doll);
    }
    /// <summary>
    /// When EffectAppend is false the new effect replaces rather than stacks: older effects of the
    /// same kind are marked erase first, limited to the same Generation when one is set, so effects
    /// of that kind from other sources stay.
    /// </summary>
    public void DataApepend(BattleStatusEffect bse)
    {
        if (bse == null) { return; }
        if (bse.EffectAppend == false)
        {
            if (bse.Generation != null)
            {
                DollOverlaidReleaseList(bse.EffectKind, bse.Generation);
            }
            else
            {
                ReleaseList(bse.EffectKind);
            }
        }

        data.Add(bse);
        StatusEffectReCalculate(ref self_doll);
    }

    /// <summary>
    /// Static helper that needs no manager instance: it builds an effect from the skill data and
    /// applies it with setCp as both the source and the destination.
    /// </summary>
    static public void AutoSkillEffectCalculate(pot.MstSkillData skill_data,ref CharaParameter setCp)
    {
        BattleStatusEffect skill_effect = BattleStatusEffect.GetAutoSkillData(skill_data);
        skill_effect.DollSetStatus(setCp, ref setCp);
    }

    public void doUpdate()
    {
        foreach (BattleStatusEffect bse in data)
        {
            if (bse == null || bse.isErase) { break; }
            bse.doUpdate();
            if ((self_doll != null)
             && (bse.isContinuationStay))
            {
                bse.RestartContinuation();
                self_doll.underStatusEffectContinuation(bse);
            }
        }

        if (self_doll != null) { doUpdateRelease(ref self_doll); }
    }
    /// <summary>
    /// Removal runs in a second loop because the list cannot change while foreach walks it, and
    /// recalculation runs only when something was removed.
    /// </summary>
    private void doUpdateRelease(ref BaseCharaPrefab bcp)
    {
        List<BattleStatusEffect> del_list = new List<BattleStatusEffect>();
        foreach (BattleStatusEffect itr in data)
        {
            if(itr == null || itr.Phase == BattleStatusEffect.EPhase.erase)
            { del_list.Add(itr); }
        }
        foreach (BattleStatusEffect itr in del_list)
        {
            data.Remove(itr);
        }
        if(del_list.Count > 0)
        {
            StatusEffectReCalculate(ref bcp);
        }
    }

    public void ReleaseList(BattleStatusEffect.StatusEffectKind status_effect_kind)
    {
        List<BattleStatusEffect> del_list = new List<BattleStatusEffect>();
        foreach (BattleStatusEffect itr in data)
        {
            if (itr == null) { continue; }
            if(itr.EffectKind == status_effect_kind)
            {
                itr.Phase = BattleStatusEffect.EPhase.erase;
            }
        }
    }
    public void DollOverlaidReleaseList(BattleStatusEffect.StatusEffectKind status_effect_kind, BaseCharaPrefab generation)
    {
        List<BattleStatusEffect> del_list = new List<BattleStatusEffect>();
        foreach (BattleStatusEffect itr in data)
        {
            if (itr == null) { continue; }
            if (itr.EffectKind == status_effect_kind
             && itr.Generation == generation)
            {
                itr.Phase = BattleStatusEffect.EPhase.erase;
            }
        }
    }
    /// <summary>
    /// Also matches effects already marked erase that the release pass has not removed yet.
    /// </summary>
    public bool DollOverlaidHanging(BaseCharaPrefab generation)
    {
        foreach (BattleStatusEffect itr in data)
        {
            if (itr == null) { continue; }
            if (itr.Generation == generation) { return (true); }
        }
        return (false);
    }

    public void StatusEffectReCalculate(ref BaseCharaPrefab doll)
    {
        //今ある計算データをすべて合算させて反映させる
        //「まとめて」
        BattleStatusEffect bse_ratio = new BattleStatusEffect();
        BattleStatusEffect bse_direct = new BattleStatusEffect();

        foreach (BattleStatusEffect itr in data)
        {
            if (itr == null) { continue; }
            if (itr.Phase == BattleStatusEffect.EPhase.erase) { continue; }

            // Effects of any other value kind are added to neither total.
            switch (itr.ValueKind)
            {
                case BattleStatusEffect.eValueKind.ratio: bse_ratio.StatusEffectValueCalculate(itr);  break;
                case BattleStatusEffect.eValueKind.direct: bse_direct.StatusEffectValueCalculate(itr); break;
            }
        }

        // Each accumulator's kind is set only after summing; the ratio total then applies itself
        // to the doll together with the direct total.
        bse_ratio.ValueKind = BattleStatusEffect.eValueKind.ratio;
        bse_direct.ValueKind = BattleStatusEffect.eValueKind.direct;
        bse_ratio.BaseCharaPrefabSetStatus(ref doll, bse_direct);

        self_doll.StatusNumUpdate();

        // The event gets the live list itself, which may still hold erased entries until the next
        // release pass.
        if(onIconManagerListSetEvent != null)
        {
            onIconManagerListSetEvent(data);
        }
    }
}
