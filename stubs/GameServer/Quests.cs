// Stand-in for the game server (not the real server): the key quests of master.json's "key_quest", the tutorial's
// and those after it. The player's key quest goes in LoginUserInfo; once the player has done its step (a facility
// of a level, a card in a unit, troops, a sortie, a dungeon hunt) it is completed: its reward is given, the next
// quest follows (the tutorial ends with the last of its quests), and the answer of the call that did it says
// isKeyQuestCompleted, as the client's API reads it. (The quest page, which would give the reward, is not served.)
using System.Linq;
using Newtonsoft.Json.Linq;

namespace FennoRo.Stubs
{
    public partial class GameServer
    {
        JObject KeyQuestMaster(int questId)
        {
            return Master.Data["key_quest"].Cast<JObject>().FirstOrDefault(q => (int)q["quest_id"] == questId);
        }

        /// <summary>The player's key quest as the client's Quest (null: none).</summary>
        JObject JKeyQuest(Player player)
        {
            var quest = KeyQuestMaster(player.KeyQuestId);
            return quest == null ? null : new JObject
            {
                ["quest_id"] = player.KeyQuestId,
                ["is_complete"] = false,
                ["asset"] = quest["asset"],
                ["navigate_scene_name"] = quest["navigate_scene_name"],
                ["key_quest"] = new JObject
                {
                    ["balloon_text"] = quest["balloon_text"].DeepClone(),
                    ["quest_name"] = quest["quest_name"],
                    ["quest_conditions"] = quest["quest_conditions"],
                    ["quest_reward"] = quest["quest_reward"].DeepClone(),
                },
            };
        }

        static bool StepDone(Player player, JObject quest)
        {
            switch ((string)quest["step"])
            {
                case "facility":
                    return player.Villages.Any(v => v.Facilities.Any(f => f.FacilityId == (int)quest["facility_id"] && f.Level >= (int)quest["level"]));
                case "unit":
                    return player.Units.Any(u => u.FrontCardId != null || u.MiddleCardId != null || u.BackCardId != null);
                case "troop":
                    return player.QueueTroop.Count > 0 || player.Cards.Any(c => c.TroopCount > 0);
                case "sortie":
                    return player.QueueBattle.Any(q => (int)q["operation_kind_id"] == OpAttack || (int)q["operation_kind_id"] == OpReinforcement);
                case "hunt":
                    return player.Hunts.Count > 0;
            }
            return false;
        }

        /// <summary>Completes the player's key quest if its step is done: the reward, then the next quest.</summary>
        void MoveKeyQuest(Player player)
        {
            var quest = KeyQuestMaster(player.KeyQuestId);
            if (quest == null || !StepDone(player, quest)) return;
            foreach (var reward in quest["quest_reward"])
            {
                var count = (int)reward["count"];
                switch ((int)reward["reward_type"])
                {
                    case 1: player.Money = System.Math.Min(player.MaxMoney, player.Money + count); break;
                    case 2: player.Mana = System.Math.Min(player.MaxMana, player.Mana + count); break;
                    case 3: player.Crystal += count; break;
                }
            }
            var next = Master.Data["key_quest"].SkipWhile(q => q != quest).Skip(1).FirstOrDefault();
            player.KeyQuestId = next == null ? 0 : (int)next["quest_id"];
            player.IsTutorial = player.IsTutorial && next != null && (bool)next["tutorial"];
            player.KeyQuestCompleted = true;
        }

        /// <summary>After a call of a player's session: a key quest completed by it is said in the answer.</summary>
        void KeyQuestAnswer(JObject args, JObject answer)
        {
            Player player;
            if (args == null || !State.Sessions.TryGetValue((string)args["TSSID"] ?? "", out player)) return;
            MoveKeyQuest(player);
            if (player.KeyQuestCompleted)
            {
                answer["isKeyQuestCompleted"] = true;
                player.KeyQuestCompleted = false;
            }
        }
    }
}
