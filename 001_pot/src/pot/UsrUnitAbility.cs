/*
 * Holds a unit's six battle stats. initLevel derives them from master data: HP, attack, defence
 * and magic defence scale with the unit's level curves plus flat extras, while recovery and speed
 * are copied unchanged.
 */
using UnityEngine;

namespace pot
{
    public class UsrUnitAbility
    {
        //
        // メンバ変数
        //
        private int hp;
        private int recovery;
        private int attack;
        private int defence;
        private int magic_defence;
        private int speed;

        //
        // ゲッタ、セッタ
        //
        public int Hp
        {
            get { return hp; }
            set { hp = value; }
        }
        public int Recovery
        {
            get { return recovery; }
            set { recovery = value; }
        }
        public int Attack
        {
            get { return attack; }
            set { attack = value; }
        }
        public int Defence
        {
            get { return defence; }
            set { defence = value; }
        }
        public int MagicDefence
        {
            get { return magic_defence; }
            set { magic_defence = value; }
        }
        public int Speed
        {
            get { return speed; }
            set { speed = value; }
        }

        //
        // コンストラクタ
        //
        public UsrUnitAbility()
        {
            hp = 0;
            recovery = 0;
            attack = 0;
            defence = 0;
            magic_defence = 0;
            speed = 0;
        }
        /// <summary>
        /// Copies all six stats from src into an independent instance.
        /// </summary>
        public UsrUnitAbility(UsrUnitAbility src)
        {
            hp = src.hp;
            recovery = src.recovery;
            attack = src.attack;
            defence = src.defence;
            magic_defence = src.magic_defence;
            speed = src.speed;
        }
        public UsrUnitAbility(MstUnitData mst, int level, int ex_hp, int ex_atk, int ex_def, int ex_mdef, int ex_wt)
        {
            initLevel(mst, level, ex_hp, ex_atk, ex_def, ex_mdef, ex_wt);
        }

        /**
         * レベルに応じた能力値のセット
         */
        public UsrUnitAbility initLevel(MstUnitData mst, int level, int ex_hp, int ex_atk, int ex_def, int ex_mdef, int ex_wt)
        {
            // Multiplies the base stat by the curve value at the level and truncates toward zero
            // before adding the extra. For example, Hp 1000 with a curve value of 1.25 and ex_hp
            // 50 gives 1250 + 50 = 1300.
            hp = (int)(mst.Hp * mst.HpCurveData.getLevelSpanValue(level)) + ex_hp;
            attack = (int)(mst.Attack * mst.AtkCurveData.getLevelSpanValue(level)) + ex_atk;
            defence = (int)(mst.Defence * mst.DefenceCurveData.getLevelSpanValue(level)) + ex_def;
            magic_defence = (int)(mst.MagicDefence * mst.MagicDefenceCurveData.getLevelSpanValue(level)) + ex_mdef;
            // Recovery and speed ignore the level and the extras and come straight from the master
            // data.
            recovery = mst.Recovery;
            speed = mst.MoveSpeed;
            // Returns the same instance so the call can be chained.
            return this;
        }

        /// <summary>
        /// Interpolates from min toward max by factor, adds add, then caps only at max, with no
        /// lower bound. For example, min 100, max 200 and factor 0.5 with add 30 gives 180, while
        /// add 150 gives 300, which is capped to 200.
        /// </summary>
        private int adj(int min, int max, float factor, int add)
        {
            int value = min + (int)((max - min) * factor) + add;
            return clamp(value, max);
        }

        private int clamp(int value, int max)
        {
            return value > max ? max : value;
        }
    }
}
