/*
 * Spawns the enemies of one summon group over time, either for a summoner character or for a gate.
 * Init picks the encounter units whose group tag matches, builds wave data from them and enters
 * stay; if no encounters are set or none match, it goes straight to erase. Each doUpdateCondition
 * call advances a state machine: stay waits out the wave interval, summon asks onCreateEnemy for
 * one unit and returns to stay, and once every unit is created the object passes through end and
 * dead to erase. With generation_erase set, losing the generating character also ends the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleSummonObject : MonoBehaviour {
    public enum ECond
    {
        none,
        stay,
        summon,
        end,
        dead,
        erase
    }

    [SerializeField]
    private CharaSprite charaSprite;
    public MainUpdate.CreateEenemy onCreateEnemy;
    [SerializeField]
    private Transform charaPosition;
    private ECond _cond = ECond.none;
    public ECond Cond
    {
        get { return (_cond); }
        set
        {
            _cond = value;

            switch (_cond)
            {
                case ECond.stay: break;
            }
        }
    }

    /// <summary>
    /// The character that created this object; with generation_erase true, summoning stops once
    /// this compares equal to null, which with Unity's overloaded equality also covers a destroyed
    /// object.
    /// </summary>
    private BaseCharaPrefab generation = null;
    private bool generation_erase = true;

    private int create_count = 0;
    private float delay = 0;
    private float timer = 0;
    private Calrivio.ResMap res_map = null;
    private WaveStructure wave_data = null;
    
    private int serial_id = -9999;
    private MainUpdate.SummonCreateEnemyKind summon_create_kind = MainUpdate.SummonCreateEnemyKind.summoner;

    public bool isErase { get { return (_cond == ECond.erase); } }
    public bool isGenerationErase { get { return (generation_erase); } }

    /// <summary>
    /// Local position truncated toward zero to whole units, e.g. (3.7, -1.2) becomes (3, -1).
    /// </summary>
    public virtual Vector2 location
    {
        get
        {
            Vector3 world_position = this.gameObject.transform.localPosition;
            return (new Vector2((int)world_position.x, (int)world_position.y));
        }
    }
    public static BattleSummonObject show(GameObject prefab, Vector3 position)
    {
        GameObject go = Instantiate(prefab, position, Quaternion.identity) as GameObject;
        BattleSummonObject summon_object = go.GetComponent<BattleSummonObject>();
        return (summon_object);
    }

    public void Init(Calrivio.ResMap res_map, string tag, MainUpdate.CreateEenemy createEvent, BaseCharaPrefab generation, bool generation_erase,CharaSprite chara_sprite)
    {
        this.res_map = res_map;
        this.generation = generation;
        this.generation_erase = generation_erase;

        pot.UsrLibraryEncountUnitData summonEncounts = pot.UsrData.GameSettings.SummonEncounts;

        if (summonEncounts == null)
        {
            Cond = ECond.erase; return;
        }

        // Copies the given sprite; without one the sprite field is cleared and doUpdateCondition
        // skips sprite animation.
        if (chara_sprite != null)
        {
            charaSprite.sprite = chara_sprite.sprite;
            charaSprite.ResSprite = chara_sprite.ResSprite;
            charaSprite.AnimId = ResUnitSprite.EAnim.STAND_DMG_L_ANIM;
        }
        else
        {
            charaSprite = null;
        }

        // Matches the generator's scale and sprite offset, and a gate generator switches to the
        // open-gate animation.
        if (generation != null)
        {
            gameObject.transform.localScale = generation.transform.localScale;
            charaPosition.localPosition = generation.charaPosition.localPosition;

            switch (generation.DollType)
            {
                case pot.DollAttackType.gate:
                    if (charaSprite != null)
                    {
                        charaSprite.AnimId = ResUnitSprite.EAnim.GATE_OPEN_STAND;
                    }
                    break;
            }
        }
        else
        {
        }

        // generation_erase false means gate mode and true means summoner mode; the chosen kind is
        // passed with every spawn request.
        if (isGenerationErase == false)
        {
            summon_create_kind = MainUpdate.SummonCreateEnemyKind.gate;
        }
        else
        {
            summon_create_kind = MainUpdate.SummonCreateEnemyKind.summoner;
        }

        List<pot.UsrEncountUnitData> serch = new List<pot.UsrEncountUnitData>();
        foreach (pot.UsrEncountUnitData itr in summonEncounts.Data)
        {
            if(itr == null) { continue; }
            if(itr.EncountGroupTag == tag) { serch.Add(itr); }
        }

        if (0 >= serch.Count) { Cond = ECond.erase; return; }

        // serial_id is passed by ref so createWaveData can advance it; delay is the pause before
        // each spawn.
        wave_data = WaveManager.createWaveData(res_map, serch, ref serial_id);
        delay = wave_data.waveIntervalTime;
        onCreateEnemy = createEvent;
        Cond = ECond.stay;
    }

    private void onConditionStay()
    {
        if (isGenerationErase == true
         && generation == null)
        {
            Cond = ECond.dead;
            return;
        }
        // The timer resets on the switch, so each unit waits its own interval; with delay 2 the
        // summon comes on the first frame after more than 2 seconds have added up.
        if (timer > delay)
        {
            timer = 0;
            Cond = ECond.summon;
        }
        else
        {
            timer += Time.deltaTime;
        }
    }
    private void onConditionSummon()
    {
        // create_count indexes wave_data.units, so summoning stops at enemyNum; e.g. enemyNum 3
        // spawns units 0, 1 and 2, then goes to end.
        if (create_count >= wave_data.enemyNum) { Cond = ECond.end; return; }

        if (onCreateEnemy != null)
        {
            // The spawn request carries both the truncated location and the raw local position.
            onCreateEnemy(location, wave_data.units[create_count], summon_create_kind, this.gameObject.transform.localPosition);

            // Gate mode reads generation here. Stay never checks generation for null in this mode,
            // so it is checked here.
            if(isGenerationErase == false && generation != null)
            {
                Vector3 effect_pos = generation.EffectPos;
                effect_pos.z = -0.5f;
                GameObject effect_obj = EffectManager.createEffect(generation.FarAttackData.HitEffectID, 1, effect_pos, Quaternion.identity, this.transform);
            }
        }

        create_count++;
        Cond = ECond.stay;
    }
    private void onConditionDead()
    {

        Cond = ECond.erase;
    }

    private void onConditionErase() { }
    
    /// <summary>
    /// Each state change takes effect on the next call, so end, dead and erase are reached one
    /// frame apart.
    /// </summary>
    public void doUpdateCondition()
    {
        if (charaSprite != null)
        {
            charaSprite.doUpdateSprite(Time.deltaTime);
        }

        switch (Cond)
        {
            case ECond.stay  : onConditionStay();    break;
            case ECond.summon: onConditionSummon();    break;
            case ECond.end: Cond = ECond.dead; break;
            case ECond.dead: onConditionDead(); break;
            case ECond.erase: onConditionErase();   break;
        }
    }
    public void doUpdateReference()
    {
       
    }
}
