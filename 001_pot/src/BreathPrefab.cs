/*
 * Delayed breath attack: an effect object aimed at a target, which lands its hit after a short
 * wait and then ends. show parents the effect under a new instance, and Init points the effect at
 * the target and enters main. Each doUpdate call in main adds frame time until more than delay
 * seconds have passed, then destroys the effect, passes the target or every unit the range search
 * finds around it to underAttack, and moves to end.
 */
using UnityEngine;
using System.Collections.Generic;
using calrivio.math;

public class BreathPrefab : MonoBehaviour {
    public enum ECond
    {
        _none_,
        main,
        end
    }

    [SerializeField]
    private GameObject effect;

    private BaseCharaPrefab self = null;
    private BaseCharaPrefab attack_target = null;
    private pot.MstSkillData skil_data = null;

    public MainBattleChara.RangeAttackSearch onRangeAttackSearch = null;

    private ECond _cond = ECond._none_;
    private float timer = 0;
    /// <summary>
    /// Seconds between entering main and the hit.
    /// </summary>
    private float delay = 0.75f;

    public bool isEnd { get { return _cond == ECond.end; } }

    public static BreathPrefab show(GameObject prefab, GameObject effect, BaseCharaPrefab self, BaseCharaPrefab attack_target, MainBattleChara.RangeAttackSearch searchEvent)
    {
        GameObject work = Instantiate(prefab) as GameObject;
        BreathPrefab breath_prefab = work.GetComponent<BreathPrefab>();

        effect.transform.parent = work.transform;
        breath_prefab.Init(effect, self, attack_target, searchEvent);

        return (breath_prefab);
    }

    public void Init(GameObject obj, BaseCharaPrefab self, BaseCharaPrefab attack_target, MainBattleChara.RangeAttackSearch searchEvent)
    {
        this.effect = obj;
        this.self = self;
        this.attack_target = attack_target;
        this.onRangeAttackSearch = searchEvent;

        RotationChk(attack_target.transform.position);
        _cond = ECond.main;
    }

    public void doUpdate()
    {
        switch (_cond)
        {
            case ECond.main: CondMain(); break;
            case ECond.end:
                if (effect != null)
                {
                    Destroy(effect);
                }
                break;
        }
    }
    public void CondMain()
    {
        if (timer > delay)
        {
            Destroy(effect);
            if (attack_target != null && self != null)
            {
                // An attack range of 0 hits only the target; otherwise a circle of that radius
                // around the target's scouting point is searched, passing the opposite of the
                // target's isEnemy flag.
                if(self.AttackData.AttackRange == 0)
                {
                    underAttack(attack_target);
                }
                else
                {
                    Circle2D search_range = new Circle2D(attack_target.scoutingBound.point, self.AttackData.AttackRange);
                    List<BaseCharaPrefab> rangeSearch = onRangeAttackSearch(self.AttackData, search_range, !(attack_target.isEnemy));
                    if(rangeSearch != null)
                    {
                        foreach (BaseCharaPrefab itr in rangeSearch)
                        {
                            underAttack(itr);
                        }
                    }
                }
            }
            _cond = ECond.end;
        }
        else
        {
            timer += Time.deltaTime;
        }
    }

    /// <summary>
    /// Takes the unsigned angle from the x axis to the flat direction, negates it when the target
    /// lies below (cross product z under 0), and rotates the effect about x with a fixed 90 about
    /// y. A target straight above gives 90 degrees and Euler(-90, 90, 0).
    /// </summary>
    public void RotationChk(Vector3 targetPos)
    {
        Vector3 target_vec = targetPos - this.effect.transform.position;
        target_vec.z = 0;
        target_vec.Normalize();
        float angle_work = Vector2.Angle(Vector2.right, target_vec);

        if (Vector3.Cross(Vector2.right, target_vec).z < 0) { angle_work = -angle_work; }

        this.effect.transform.localRotation = Quaternion.Euler(-angle_work, 90, 0);
    }
    private void underAttack(BaseCharaPrefab unit)
    {
        // Units flagged isPickup take no hit.
        if(unit.isPickup){ return; }
       
        CharaParameter playerCp = self.getCharaParameter();
       
        if (skil_data != null)
        {
            attack_target.PuppetDamageLogAppend(this.self);
        }
        else
        {
            unit.PuppetDamageLogAppend(this.self);
        }
    }
}
