/*
 * Holds six double ratios, one per troop stat, filled from JSON or the constructor, and lets
 * callers read one of them by card parameter through GetStatus. The switch maps six
 * CardCharacterMaster.CardParameter values onto the six properties, and any other parameter yields
 * 0. Like the other RPC types, it round-trips through LitJson Parse and a hand-built ToString.
 */
using System.Collections.Generic;

namespace FennoRo.RPC
{
    /// <summary>
    /// 砦の戦力への影響調整値
    /// </summary>
    public class TroopEffectRatio
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TroopEffectRatio()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="hp"></param>
        /// <param name="mp"></param>
        /// <param name="attack"></param>
        /// <param name="speed"></param>
        /// <param name="move"></param>
        /// <param name="destroy"></param>
        public TroopEffectRatio(
            double hp, double mp, double attack, double speed, double move, double destroy)
        {
            // The six values are stored as given, with no range enforced on any of them.
            this.Hp = hp;
            this.Mp = mp;
            this.Attack = attack;
            this.Speed = speed;
            this.Move = move;
            this.Destroy = destroy;
        }

        /// <summary>
        /// ステータス参照
        /// </summary>
        /// <param name="statusParameter">ステータス種別</param>
        /// <returns>値</returns>
        public double GetStatus(CardCharacterMaster.CardParameter statusParameter)
        {
            // Callers can pass any parameter without checking it first; each matching case returns
            // its property directly, and everything else falls through to the default below.
            switch (statusParameter)
            {
                case CardCharacterMaster.CardParameter.MAX_HP:
                    return this.Hp;
                case CardCharacterMaster.CardParameter.MAX_MP:
                    return this.Mp;
                case CardCharacterMaster.CardParameter.ATTACK:
                    return this.Attack;
                case CardCharacterMaster.CardParameter.SPEED:
                    return this.Speed;
                case CardCharacterMaster.CardParameter.MOVE:
                    return this.Move;
                case CardCharacterMaster.CardParameter.DESTROY:
                    return this.Destroy;
            }
            // Any CardParameter other than the six handled above returns 0 rather than throwing.
            return 0;
        }

        /// <summary>
        /// HP
        /// </summary>
        public double Hp { get; set; }
        /// <summary>
        /// MP
        /// </summary>
        public double Mp { get; set; }
        /// <summary>
        /// 攻撃
        /// </summary>
        public double Attack { get; set; }
        /// <summary>
        /// すばやさ
        /// </summary>
        public double Speed { get; set; }
        /// <summary>
        /// 移動力
        /// </summary>
        public double Move { get; set; }
        /// <summary>
        /// 破壊力
        /// </summary>
        public double Destroy { get; set; }

        /// <summary>
        /// 文字列化（JSON）
        /// </summary>
        /// <returns>文字列</returns>
        public override string ToString()
        {
            // The doubles are turned into text by the ToJson extension, and the keys are written
            // in this fixed order.
            var attrs = new string[] {
                    "\"hp\":" + this.Hp.ToJson(),
                    "\"mp\":" + this.Mp.ToJson(),
                    "\"attack\":" + this.Attack.ToJson(),
                    "\"speed\":" + this.Speed.ToJson(),
                    "\"move\":" + this.Move.ToJson(),
                    "\"destroy\":" + this.Destroy.ToJson()
                };
            // Wraps the six pairs in braces to form a single JSON object.
            return "{" + string.Join(",", attrs) + "}";
        }

        /// <summary>
        /// インスタンス取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static TroopEffectRatio Parse(string json)
        {
            // The typed null argument selects the Create overload; the ratios come from the parsed
            // JSON.
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((TroopEffectRatio)null);
        }

        /// <summary>
        /// インスタンスリスト取得（JSON経由）
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns>インスタンス</returns>
        public static List<TroopEffectRatio> ParseList(string json)
        {
            // List form of Parse, giving one instance per element of a JSON array.
            return global::LitJson.Solleren.JsonMapper.ToObject(json).Create((List<TroopEffectRatio>)null);
        }
    }
}
