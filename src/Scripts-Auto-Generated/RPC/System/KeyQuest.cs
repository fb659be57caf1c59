/*
 * Holds one quest's dialogue lines, name, conditions text and list of RewardItem rewards, and
 * converts them to and from JSON. System.Linq's Select turns each list into a JSON array in list
 * order.
 */
using System.Linq;

namespace FennoRo.RPC
{
    #pragma warning disable 169, 219, 414

    /// <summary>
    /// クエストの詳細情報
    /// </summary>
    public class KeyQuest {
        public KeyQuest() {}
        /// <summary>
        /// Both lists are stored by reference, so later edits the caller makes to them show
        /// through.
        /// </summary>
        public KeyQuest(System.Collections.Generic.List<string> balloonText, string questName, string questConditions, System.Collections.Generic.List<RewardItem> questReward) {
            this.BalloonText = balloonText;
            this.QuestName = questName;
            this.QuestConditions = questConditions;
            this.QuestReward = questReward;
        }
        /// <summary>
        /// クエストで会話する人のセリフ
        /// </summary>
        public System.Collections.Generic.List<string> BalloonText { get; set; }

        /// <summary>
        /// クエスト名
        /// </summary>
        public string QuestName { get; set; }

        /// <summary>
        /// クエストの説明
        /// </summary>
        public string QuestConditions { get; set; }

        /// <summary>
        /// クエスト報酬
        /// </summary>
        public System.Collections.Generic.List<RewardItem> QuestReward { get; set; }


        #region Utility

        public override string ToString() {
            System.Collections.Generic.List<string> parameters = new System.Collections.Generic.List<string>();
            // Both list fields are optional in the output: a null list becomes the JSON literal
            // null and an empty one becomes []. Each dialogue line is written through ToJson in
            // order, so two lines give a two-element array.
            parameters.Add("\"balloon_text\":" +(this.BalloonText != null ? "[" + string.Join(",", this.BalloonText.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]" : "null"));
            parameters.Add("\"quest_name\":"+ JsonExtensions.ToJson(this.QuestName));
            parameters.Add("\"quest_conditions\":"+ JsonExtensions.ToJson(this.QuestConditions));
            // Each RewardItem is serialized separately by JsonExtensions.ToJson, and the pieces
            // are joined with commas.
            parameters.Add("\"quest_reward\":" +(this.QuestReward != null ? "[" + string.Join(",", this.QuestReward.Select(i => JsonExtensions.ToJson(i)).ToArray()) + "]" : "null"));
            return "{"+ string.Join(",", parameters) +"}";
        }

        public static KeyQuest Parse(string json) {
            // The typed null picks the KeyQuest overload of Create.
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((KeyQuest) null);
        }

        public static System.Collections.Generic.List<KeyQuest> ParseList(string json) {
            return LitJson.Solleren.JsonMapper.ToObject(json).Create((System.Collections.Generic.List<KeyQuest>) null);
        }
        #endregion // Utility
    }
}
