/*
 * Wraps a single integer, the combat power needed for the next rank, and converts it to and from
 * JSON.
 */
namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    public class CombatPowerRankMaster {
        public CombatPowerRankMaster() {}
        public CombatPowerRankMaster(int nextCombatPower) {
            this.NextCombatPower = nextCombatPower;
        }
        public int NextCombatPower { get; set; }


        #region Utility

        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            // With one field, the output is a one-key object: "next_combat_power" followed by
            // whatever JsonExtensions.ToJson returns for the integer.
            parameters.Add("\"next_combat_power\":"+ JsonExtensions.ToJson(this.NextCombatPower));
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static CombatPowerRankMaster Parse(string json) {
            // The typed null picks the CombatPowerRankMaster overload of Create.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((CombatPowerRankMaster) null);
        }

        public static System.Collections.Generic.List<CombatPowerRankMaster> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<CombatPowerRankMaster>) null);
        }
        #endregion // Utility
    }
}
