/*
 * Carries one card's stats from before and after a dungeon run as two positional lists of doubles,
 * and exposes named views of them. Each Before/After property reads a fixed index (0 max HP, 1 max
 * MP, 2 attack, 3 speed, 4 move, 5 destroy) and truncates the first four to int. The combat power
 * properties add those four truncated values. ToString and Parse/ParseList move the raw lists to
 * and from JSON.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using FennoRo.RPC;

namespace FennoRo.RPC
{
    public class DungeonCharacterGrowInfo
    {
        private const int ParameterOffset = 2;

        public DungeonCharacterGrowInfo()
        {
        }

        /// <summary>
        /// The lists are stored by reference and not copied, so every getter reflects later edits
        /// to the caller's lists.
        /// </summary>
        public DungeonCharacterGrowInfo(int cardId, List<double> beforeStatus, List<double> afterStatus)
        {
            this.CardId = cardId;
            this.BeforeStatus = beforeStatus;
            this.AfterStatus = afterStatus;
        }

        /// <summary>
        /// All getters need lists with at least six entries: index 5 of a shorter list throws
        /// ArgumentOutOfRangeException, and a null list throws NullReferenceException.
        /// </summary>
        public int BeforeMaxHp
        {
            get
            {
                // The cast truncates toward zero, so a stored 152.9 reads as 152 and -0.5 reads as
                // 0.
                return (int)this.BeforeStatus[0];
            }
        }

        public int BeforeMaxMp
        {
            get
            {
                return (int)this.BeforeStatus[1];
            }
        }

        public int BeforeAttack
        {
            get
            {
                return (int)this.BeforeStatus[2];
            }
        }

        public int BeforeSpeed
        {
            get
            {
                return (int)this.BeforeStatus[3];
            }
        }

        /// <summary>
        /// Move and destroy stay doubles and are not part of combat power.
        /// </summary>
        public double BeforeMove
        {
            get
            {
                return this.BeforeStatus[4];
            }
        }

        public double BeforeDestroy
        {
            get
            {
                return this.BeforeStatus[5];
            }
        }

        public int AfterMaxHp
        {
            get
            {
                return (int)this.AfterStatus[0];
            }
        }

        public int AfterMaxMp
        {
            get
            {
                return (int)this.AfterStatus[1];
            }
        }

        public int AfterAttack
        {
            get
            {
                return (int)this.AfterStatus[2];
            }
        }

        public int AfterSpeed
        {
            get
            {
                return (int)this.AfterStatus[3];
            }
        }

        public double AfterMove
        {
            get
            {
                return this.AfterStatus[4];
            }
        }

        public double AfterDestroy
        {
            get
            {
                return this.AfterStatus[5];
            }
        }

        /// <summary>
        /// The sum uses the truncated ints. For example, BeforeStatus [120.7, 40.6, 35, 18, 1.5,
        /// 0.3] gives 120 + 40 + 35 + 18 = 213, while truncating the raw sum 214.3 would give 214.
        /// </summary>
        public int BeforeCombatPower
        {
            get
            {
                return this.BeforeMaxHp + this.BeforeMaxMp + this.BeforeAttack + this.BeforeSpeed;
            }
        }

        public int AfterCombatPower
        {
            get
            {
                return this.AfterMaxHp + this.AfterMaxMp + this.AfterAttack + this.AfterSpeed;
            }
        }

        public int CardId { get; set; }

        public List<double> BeforeStatus { get; set; }

        public List<double> AfterStatus { get; set; }

        public override string ToString()
        {
            var a = new List<string>();
            a.Add("\"card_id\":" + JsonExtensions.ToJson(this.CardId));
            // BeforeStatus and AfterStatus are not null-checked and must be set. Elements are
            // written in list order, so each index keeps its meaning in the output array.
            a.Add("\"before_status\":[" + string.Join(",", this.BeforeStatus.Select((double i) => JsonExtensions.ToJson(i)).ToArray<string>()) + "]");
            a.Add("\"after_status\":[" + string.Join(",", this.AfterStatus.Select((double i) => JsonExtensions.ToJson(i)).ToArray<string>()) + "]");
            return "{" + string.Join(",", a.ToArray()) + "}";
        }

        public static DungeonCharacterGrowInfo Parse(string json)
        {
            return JsonExtensions.Create<DungeonCharacterGrowInfo>(LitJson.Solleren.JsonMapper.ToObject(json), (DungeonCharacterGrowInfo)null);
        }

        public static List<DungeonCharacterGrowInfo> ParseList(string json)
        {
            return JsonExtensions.Create<List<DungeonCharacterGrowInfo>>(LitJson.Solleren.JsonMapper.ToObject(json), (List<DungeonCharacterGrowInfo>)null);
        }
    }
}
