// Stand-in for the game server (not the real server): duels. A player's duel state holds the rank (grades 1-27, of
// which 1-20 are the normal ranks whose reaching is rewarded) and its points, the wins and losses, the deck entered for
// the duels, the reports of the duels fought and not read yet (plain, rank up or down, a league round, a league's final
// round) and the league the player's team is entered in. Duels are held each day at the master's hour; entries close an
// hour before, and an entered deck can be dissolved from an hour after a duel until then. The reports read
// (acquire_reward_duel) are forgotten, and their rewards go to the present box.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace FennoRo.Stubs
{
    public class DuelState
    {
        public int Grade = 1;
        public int Point;
        /// <summary>The place in the duel ranking; 0: not ranked.</summary>
        public int Rank;
        public int RecordWin;
        public int RecordLose;
        public int?[] CardIds = new int?[3];
        /// <summary>The reports not read yet (DuelReport JSON).</summary>
        public List<JObject> Reports = new List<JObject>();
        /// <summary>The league the player's team is entered in (LeagueDuel JSON); null: none.</summary>
        public JObject League;
        /// <summary>A league is held in the world (its button shows), entered or not.</summary>
        public bool LeagueVisible;
        public bool LimitedNoticeConfirmed;
    }

    public partial class GameServer
    {
        void RegisterDuel()
        {
            Route("/pvp/duel_info.php", GetDuel);
            Route("/pvp/register_duel.php", RegisterDuelDeck);
            Route("/pvp/dissolve_duel.php", DissolveDuelDeck);
            Route("/pvp/acquire_reward_duel.php", AcquireDuelReward);
        }

        JObject DuelMaster { get { return (JObject)Master.Data["duel"]; } }

        DateTime NextDuel()
        {
            var now = Clock();
            var next = now.Date.AddHours((int)DuelMaster["hour"]);
            return next > now ? next : next.AddDays(1);
        }

        DateTime EntryLimit()
        {
            return NextDuel().AddHours(-1);
        }

        DateTime DissolvePermit()
        {
            return NextDuel().AddDays(-1).AddHours(1);
        }

        /// <summary>The reward for reaching a grade: the master's rank-up reward times the grade.</summary>
        JObject RankUpReward(int grade)
        {
            var reward = DuelMaster["rank_up_reward"];
            var count = (int)reward["count"] * grade;
            return new JObject { ["reward_type"] = reward["reward_type"], ["count"] = count, ["card_number"] = null, ["name"] = reward["name"] + " x" + count };
        }

        JObject GetDuel(JObject args)
        {
            var duel = State.Session(args).Duel;
            var rewardGrade = duel.Grade < (int)DuelMaster["normal_grades"] ? duel.Grade + 1 : (int?)null;
            return new JObject
            {
                ["grade"] = duel.Grade,
                ["point"] = duel.Point,
                ["rank"] = duel.Rank,
                ["reward_grade"] = rewardGrade,
                ["reward"] = rewardGrade == null ? null : new JArray(RankUpReward(rewardGrade.Value)),
                ["message"] = DuelMaster["message"],
                ["record_win"] = duel.RecordWin,
                ["record_lose"] = duel.RecordLose,
                ["next_duel_time"] = Date(NextDuel()),
                ["card_id"] = new JArray(duel.CardIds.Select(id => (JToken)id)),
                ["can_entry"] = Clock() < EntryLimit(),
                ["league_duel_visible"] = duel.LeagueVisible,
                ["league_duel"] = duel.League == null ? null : duel.League.DeepClone(),
                ["permit_dissolve_time"] = Date(DissolvePermit()),
                ["limit_dissolve_time"] = Date(EntryLimit()),
                ["max_cost"] = DuelMaster["max_cost"],
                ["max_rarity"] = null,
                ["notification_message"] = new JArray(),
                ["duel_report"] = new JArray(duel.Reports.Select(r => r.DeepClone())),
                ["is_limitedtime_duel_notice_page_confirmed"] = duel.LimitedNoticeConfirmed,
            };
        }

        /// <summary>Enters the deck for the duels: while entries are open, one to three of the player's cards, each once, within the cost limit.</summary>
        JObject RegisterDuelDeck(JObject args)
        {
            var player = State.Session(args);
            if (Clock() >= EntryLimit()) throw new ServerError(RETENTION, "Duel entries are closed until the next duel.");
            var ids = (args["card_id"] as JArray ?? new JArray()).Select(id => (int?)id).ToList();
            var cards = Cards(player, args["card_id"]);
            if (cards.Count == 0) throw new ServerError(RETENTION, "Set at least one card.");
            if (ids.Count > 3 || cards.Count != ids.Count(id => id != null)) throw new ServerError(RETENTION, "A duel deck is up to three different cards.");
            if (cards.Sum(c => (double)CardMaster(c)["cost"]) > (int)DuelMaster["max_cost"]) throw new ServerError(RETENTION, "The deck is over the duel cost limit of " + DuelMaster["max_cost"] + ".");
            player.Cards.ForEach(c => c.RegistDuel = cards.Contains(c));
            player.Duel.CardIds = Enumerable.Range(0, 3).Select(i => i < ids.Count ? ids[i] : null).ToArray();
            return new JObject { ["message"] = "Your deck is entered for the duel of " + Date(NextDuel()) + ".", ["registered"] = true };
        }

        JObject DissolveDuelDeck(JObject args)
        {
            var player = State.Session(args);
            var now = Clock();
            if (now <= DissolvePermit() || now >= EntryLimit()) throw new ServerError(RETENTION, "The duel deck cannot be dissolved now.");
            if (player.Duel.CardIds.All(id => id == null)) throw new ServerError(RETENTION, "No duel deck is entered.");
            player.Cards.ForEach(c => c.RegistDuel = false);
            player.Duel.CardIds = new int?[3];
            return new JObject();
        }

        /// <summary>The client has read these reports: they are forgotten, and their rewards (and a league's) go to the present box.</summary>
        JObject AcquireDuelReward(JObject args)
        {
            var player = State.Session(args);
            var ids = (args["duel_id"] as JArray ?? new JArray()).Select(id => (int)id).ToList();
            foreach (var report in player.Duel.Reports.Where(r => ids.Contains((int)r["duel_id"])).ToList())
            {
                player.Duel.Reports.Remove(report);
                player.Presents += (report["reward"] as JArray ?? new JArray()).Count;
                var league = report["league_duel_report"] as JObject;
                if (league != null && league["league_reward"] is JObject) player.Presents++;
            }
            return new JObject();
        }

        /// <summary>A report of a duel between the players' entered decks; the loser's cards all fell, the winner's kept half their HP.</summary>
        JObject DuelReport(int duelId, string title, Player own, int ownGrade, int? battleType, Player opponent, bool victory, int beforePoint, int afterPoint)
        {
            return new JObject
            {
                ["duel_id"] = duelId,
                ["is_victory"] = victory,
                ["title"] = title,
                ["own"] = JDuelUser(own, ownGrade, battleType, victory),
                ["opponent"] = JDuelUser(opponent, opponent.Duel.Grade, null, !victory),
                ["before_rank_point"] = beforePoint,
                ["after_rank_point"] = afterPoint,
                ["present_message"] = null,
                ["is_rank_up_or_down"] = null,
                ["reward"] = null,
                ["advice_message"] = null,
                ["goddess_message"] = null,
                ["league_duel_report"] = null,
            };
        }

        JObject JDuelUser(Player player, int grade, int? battleType, bool won)
        {
            var cards = player.Duel.CardIds.Where(id => id != null).Select(id => player.Cards.First(c => c.CardId == id)).ToList();
            return new JObject
            {
                ["grade"] = grade,
                ["battle_type"] = battleType,
                ["name"] = player.Name,
                ["combat_power"] = cards.Sum(c => (int)(c.Status[1] + c.Status[2] + c.Status[3] + c.Status[4])),
                ["card"] = new JArray(cards.Select(c => new JObject { ["card_number"] = c.CardNumber, ["max_hp"] = (int)c.Status[1], ["hp"] = won ? (int)c.Status[1] / 2 : 0 })),
            };
        }

        /// <summary>A league round's report (its team result and each member's match); the last round also has every round's result and the league's reward.</summary>
        static JObject LeagueDuelReport(JObject league, Player own, int round, string opponentTeam, bool[] matches, JArray leagueResults)
        {
            var members = new[] { own.Name }.Concat(league["team_members"].Select(m => (string)m["name"])).ToList();
            return new JObject
            {
                ["league_title"] = league["league_title"],
                ["round_number"] = round,
                ["own_team_name"] = league["team_name"],
                ["opponent_team_name"] = opponentTeam,
                ["win_count"] = matches.Count(m => m),
                ["lose_count"] = matches.Count(m => !m),
                ["match_results"] = new JArray(matches.Select((won, i) => new JObject
                {
                    ["own_team_member"] = members[i], ["opponent_team_member"] = opponentTeam + " " + (i + 1), ["is_win"] = won,
                })),
                ["league_results"] = leagueResults,
                ["league_reward"] = leagueResults == null ? null : league["league_reward"].DeepClone(),
            };
        }

        /// <summary>The demo player's duels: grade 5 after a rank-up battle, a deck of cards 1 and 3, four reports to read (a
        /// win, the rank-up battle, the second and the last round of his team's league, which has ended), the rival's deck, and
        /// a limited-time duel in season in the world.</summary>
        internal void SeedDuel(Player demo, Player rival)
        {
            rival.Duel = new DuelState { Grade = 4, Point = 60, Rank = 57, RecordWin = 8, RecordLose = 9, CardIds = new int?[] { rival.Cards[0].CardId, null, null } };
            rival.Cards[0].RegistDuel = true;
            demo.Duel = new DuelState { Grade = 5, Point = 20, Rank = 42, RecordWin = 12, RecordLose = 7, CardIds = new int?[] { 1, 3, null }, LeagueVisible = true, LimitedNoticeConfirmed = true };
            demo.Cards.Where(c => c.CardId == 1 || c.CardId == 3).ToList().ForEach(c => c.RegistDuel = true);
            var league = new JObject
            {
                ["league_id"] = 1, ["league_title"] = "Fenno League", ["league_period"] = Clock().AddDays(-3).ToString("yyyy-MM-dd") + " - " + Clock().ToString("yyyy-MM-dd"),
                ["team_name"] = "Dawn Blades", ["next_duel_time"] = Date(NextDuel()), ["record_win"] = 2, ["record_lose"] = 1, ["remain_match_count"] = 0, ["team_rank"] = 1,
                ["team_members"] = new JArray(new JObject { ["grade"] = 6, ["name"] = "Aino", ["combat_power"] = 900, ["card_numbers"] = new JArray(2, 4) },
                    new JObject { ["grade"] = 3, ["name"] = "Ilmari", ["combat_power"] = 700, ["card_numbers"] = new JArray(1) }),
                ["league_reward"] = new JObject { ["reward_type"] = 6, ["count"] = 100, ["card_number"] = null, ["name"] = "CP x100" },
            };
            demo.Duel.League = league;
            State.World(demo.WorldId).LimitedDuelStatus = 1;

            demo.Duel.Reports.Add(DuelReport(101, "Daily duel", demo, 4, null, rival, true, 80, 100));
            var rankUp = DuelReport(102, "Rank-up battle", demo, 4, 1, rival, true, 100, 20);
            rankUp["is_rank_up_or_down"] = true;
            rankUp["reward"] = new JArray(RankUpReward(5));
            rankUp["advice_message"] = "Rank 5: stronger rivals await.";
            demo.Duel.Reports.Add(rankUp);
            var round = DuelReport(103, "League duel", demo, 5, null, rival, false, 20, 20);
            round["league_duel_report"] = LeagueDuelReport(league, demo, 2, "Iron Wolves", new[] { false, true, false }, null);
            demo.Duel.Reports.Add(round);
            var final = DuelReport(104, "League duel", demo, 5, null, rival, true, 20, 20);
            var results = new JArray(new JObject { ["opponent_team_name"] = "Storm Riders", ["is_win"] = true },
                new JObject { ["opponent_team_name"] = "Iron Wolves", ["is_win"] = false }, new JObject { ["opponent_team_name"] = "Lake Guard", ["is_win"] = true });
            final["league_duel_report"] = LeagueDuelReport(league, demo, 3, "Lake Guard", new[] { true, true, false }, results);
            demo.Duel.Reports.Add(final);
        }
    }
}
