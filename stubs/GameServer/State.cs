// Stand-in for the game server (not the real server): its in-memory state for one run (worlds,
// accounts, players with villages, facilities, cards, units, resources and points, alliances,
// sessions), the making of a new player, and the seed (an open world with a demo user, a world
// in maintenance).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace FennoRo.Stubs
{
    public class World
    {
        public int Id;
        public string Name;
        public string Comment;
        public string GameVersion = "1.0.0";
        public DateTime Start;
        public DateTime End;
        public bool EndDateVisible = true;
        public bool Current;
        /// <summary>Non-null: the world is in maintenance; logins and registrations are refused.</summary>
        public string MaintenanceComment;
        public string ReasonForDeletion;
        public bool IsMaxRegistCount;
        public bool TakingOver;
        /// <summary>How many cards of each earlier world, besides the main world's, a take-over carries.</summary>
        public int TakingOverCardNum = 3;
        public bool CanInvite;
        /// <summary>Non-null: the date the world's login news (campaign) last changed; the client shows it once per change.</summary>
        public string CampaignUpdateDate;
        /// <summary>How many players each direction (1 NE, 2 NW, 3 SE, 4 SW) takes before it is full.</summary>
        public int DirectionCapacity = 50;
        /// <summary>The limited-time duel: null or 0 not held, 1 in season, 2 its results (LoginUserInfo.limitedtime_duel_status).</summary>
        public int? LimitedDuelStatus;
    }

    /// <summary>A device's login token (game_login.php); it may own one player per world.</summary>
    public class Account
    {
        public string LoginToken;
        public string FirstOwnerId;
        /// <summary>The Mobage user the account is bound to (null: none).</summary>
        public string MobageUserId;
    }

    /// <summary>A payment started with a store or billing service (a Mobage transaction); nothing completes it here.</summary>
    public class Transaction
    {
        public string Id;
        public int UserId;
        public string ProductId;
    }

    public class AllianceState
    {
        public int Id;
        public int WorldId;
        public string Name;
        public string Description;
        public int MaxMember = 20;
        public int? LatestMessageId;
        /// <summary>The players who asked to join (alliance/join.php).</summary>
        public List<int> JoinRequests = new List<int>();
    }

    public class FacilityState
    {
        public int PanelId;
        public int FacilityId;
        public int Level;
        public bool IsBuilding;
        public bool IsRebuilding;
        public bool IsDestroying;
        public int? PastFacilityId;
    }

    public class VillageState
    {
        public int Id;
        public string Name;
        public int X;
        public int Y;
        /// <summary>0 castle (home), 1 village, 2 fort (a village the player made of a territory), 3 territory, 4 citadel (FennoRo.Map.VillageType).</summary>
        public int Type;
        public int TroopMax;
        public double CostLimit;
        public int PanelPatternId;
        public bool ExtensionFlg;
        public int StayingPowerCurrent = 100;
        public int StayingPowerMax = 100;
        public string ProtectDate;
        public int BackgroundId;
        public int BackgroundLevel = 1;
        /// <summary>A territory's level (village_level).</summary>
        public int Level = 1;
        public List<FacilityState> Facilities = new List<FacilityState>();
    }

    public class SkillState
    {
        public int SkillId;
        public int Level = 1;
        public int Exp;
    }

    public class CardState
    {
        public int CardId;
        public int CardNumber;
        public int Morale = 100;
        public int UnionCount;
        public bool RegistDuel;
        /// <summary>HP, MAX_HP, MAX_MP, ATTACK, SPEED, MOVE, DESTROY.</summary>
        public List<double> Status = new List<double>();
        /// <summary>MAX_HP..DESTROY, or null for no bonus.</summary>
        public List<double?> BonusStatus;
        public int LimitBreakLevel;
        public int AbilityId;
        public int TroopCount;
        public bool ProtectFlg;
        public List<SkillState> Skills = new List<SkillState>();
    }

    public class UnitState
    {
        public int UnitId;
        public int VillageId;
        public int? FrontCardId;
        public int? MiddleCardId;
        public int? BackCardId;
        /// <summary>0 stay, 301 reinforcement, 302 attack, 304 return, 305 stay other, 307 dungeon (UnitSet.MoveType).</summary>
        public int MoveType;
    }

    public class Player
    {
        public int UserId;
        public int WorldId;
        public string LoginToken;
        public string Name;
        public int DirectionId;
        /// <summary>The flag that sends the client to Quest (tutorial) instead of City after login (LoginUserInfo.is_tutorial).</summary>
        public bool IsTutorial;
        /// <summary>The key quest the player is on (master.json's key_quest; 0: none), and whether it moved on since the last answer said so.</summary>
        public int KeyQuestId;
        public bool KeyQuestCompleted;
        /// <summary>0: in no alliance.</summary>
        public int AllianceId;
        public int Sp;
        public int Cp;
        public int Kp;
        public double Money;
        public double Mana;
        public int Crystal;
        public int MaxMoney;
        public int MaxMana;
        public int MaxCrystal;
        public int HourMoney;
        public int HourMana;
        public int BonusHourMoney;
        public int BonusHourMana;
        public int ChargeBonusHourMoney;
        public int ChargeBonusHourMana;
        public DateTime ResourceTime;
        public double Fame;
        public double FameTotal;
        public int MaxCardNum;
        public string BeginnerProtectedDate;
        /// <summary>The day the login bonus was last given, and the days of the five-day round received before it.</summary>
        public DateTime LastBonusDate;
        public int BonusDays;
        public List<VillageState> Villages = new List<VillageState>();
        public List<CardState> Cards = new List<CardState>();
        public List<UnitState> Units = new List<UnitState>();
        // queues and charge statuses in the JSON form of the client's classes (QueueFacility, QueueTroop,
        // QueueBattle, QueueTerritory, ChargeStatus); the endpoints of each area fill them
        public List<JObject> QueueFacility = new List<JObject>();
        public List<JObject> QueueTroop = new List<JObject>();
        public List<JObject> QueueBattle = new List<JObject>();
        public List<JObject> QueueTerritory = new List<JObject>();
        public List<JObject> ChargeStatus = new List<JObject>();
        public List<JObject> AddcostStatus = new List<JObject>();
        // dungeons (Dungeon.cs): each one's level and hunt rate, the units out hunting, the reports not yet read (DungeonReport JSON)
        public Dictionary<int, DungeonProgress> Dungeons = new Dictionary<int, DungeonProgress>();
        public List<Hunt> Hunts = new List<Hunt>();
        public List<JObject> DungeonReports = new List<JObject>();
        /// <summary>Rank, record, entered deck, reports not read and league (Duel.cs).</summary>
        public DuelState Duel = new DuelState();
        /// <summary>Skills kept in the stock (the client's SkillStock: stock_id, skill).</summary>
        public List<JObject> SkillStock = new List<JObject>();
        public int UnreadMail;
        public int UnreadReport;
        public int Presents;
        public string Prefs = "{}";
        /// <summary>Items kept (tickets), by name: count; a take-over carries them.</summary>
        public Dictionary<string, int> Items = new Dictionary<string, int>();
        /// <summary>The transfer offer's first bonus has been received.</summary>
        public bool TransferOfferRewarded;
        public Dictionary<int, bool> PushNotify = new Dictionary<int, bool>();
        public string SessionId;

        public VillageState Home
        {
            get { return Villages.FirstOrDefault(v => v.Type == 0) ?? Villages.FirstOrDefault(); }
        }

        /// <summary>Adds the money and mana grown since the last update, as the client's ResourceStatus computes it.</summary>
        public void Accrue(DateTime now)
        {
            var hours = Math.Max(0, (now - ResourceTime).TotalHours);
            Money = Math.Max(Money, Math.Min(Money + hours * (HourMoney + BonusHourMoney + ChargeBonusHourMoney), MaxMoney));
            Mana = Math.Max(Mana, Math.Min(Mana + hours * (HourMana + BonusHourMana + ChargeBonusHourMana), MaxMana));
            ResourceTime = now;
        }
    }

    public class ServerState
    {
        readonly GameServer server;
        int nextUserId = 1001, nextVillageId = 1, nextCardId = 1, nextUnitId = 1, nextOwnerId = 1, nextAllianceId = 2;

        public ServerState(GameServer server)
        {
            this.server = server;
        }

        public List<World> Worlds = new List<World>();
        public Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public List<Player> Players = new List<Player>();
        public List<AllianceState> Alliances = new List<AllianceState>();
        public Dictionary<string, Player> Sessions = new Dictionary<string, Player>();
        public List<Transaction> Transactions = new List<Transaction>();
        public string AnnounceUpdateDate;

        /// <summary>When true, a newly registered player starts in the tutorial (is_tutorial), so the client goes to Quest.</summary>
        public bool TutorialForNewPlayers;

        public World World(int id)
        {
            return Worlds.FirstOrDefault(w => w.Id == id);
        }

        public Player PlayerById(int userId)
        {
            return Players.FirstOrDefault(p => p.UserId == userId);
        }

        public Player FindPlayer(string loginToken, int worldId)
        {
            return Players.FirstOrDefault(p => p.LoginToken == loginToken && p.WorldId == worldId);
        }

        public AllianceState Alliance(int id)
        {
            return Alliances.FirstOrDefault(a => a.Id == id);
        }

        /// <summary>The account of a login token; an unknown or empty token makes a new account.</summary>
        public Account Account(string loginToken)
        {
            Account account;
            if (!string.IsNullOrEmpty(loginToken) && Accounts.TryGetValue(loginToken, out account)) return account;
            account = new Account
            {
                LoginToken = string.IsNullOrEmpty(loginToken) ? "token-" + Guid.NewGuid().ToString("N") : loginToken,
                FirstOwnerId = "owner-" + nextOwnerId++,
            };
            Accounts[account.LoginToken] = account;
            return account;
        }

        /// <summary>Opens a session for the player; its id is the TSSID the client sends with each later call.</summary>
        public string Login(Player player)
        {
            if (player.SessionId != null) Sessions.Remove(player.SessionId);
            player.SessionId = Guid.NewGuid().ToString("N");
            Sessions[player.SessionId] = player;
            return player.SessionId;
        }

        /// <summary>The player of the call's TSSID, or a RESTART error.</summary>
        public Player Session(JObject args)
        {
            var tssid = (string)args["TSSID"];
            Player player;
            if (tssid == null || !Sessions.TryGetValue(tssid, out player))
            {
                throw new ServerError(GameServer.RESTART, "session expired, please log in again");
            }
            return player;
        }

        public int NextVillageId()
        {
            return nextVillageId++;
        }

        public int NextUnitId()
        {
            return nextUnitId++;
        }

        public AllianceState AddAlliance(int worldId, string name, string description)
        {
            var alliance = new AllianceState { Id = nextAllianceId++, WorldId = worldId, Name = name, Description = description };
            Alliances.Add(alliance);
            return alliance;
        }

        /// <summary>A new player with the starting village, facilities, cards, unit, resources and points of master.json's "new_player".</summary>
        public Player CreatePlayer(World world, string loginToken, string name, int cardNumber, int directionId)
        {
            var start = server.Master.NewPlayer;
            var now = server.Clock();
            var player = new Player
            {
                UserId = nextUserId++,
                WorldId = world.Id,
                LoginToken = loginToken,
                Name = name,
                DirectionId = directionId,
                IsTutorial = TutorialForNewPlayers,
                KeyQuestId = TutorialForNewPlayers ? (int)server.Master.Data["key_quest"][0]["quest_id"] : 0,
                Sp = (int)start["sp"],
                Cp = (int)start["cp"],
                Kp = (int)start["kp"],
                Money = (int)start["resource"]["money"],
                Mana = (int)start["resource"]["mana"],
                Crystal = (int)start["resource"]["crystal"],
                MaxMoney = (int)start["max_resource"]["money"],
                MaxMana = (int)start["max_resource"]["mana"],
                MaxCrystal = (int)start["max_resource"]["crystal"],
                HourMoney = (int)start["hour_money"],
                HourMana = (int)start["hour_mana"],
                ResourceTime = now,
                MaxCardNum = (int)start["max_card_num"],
                BeginnerProtectedDate = GameServer.Date(now.AddDays((int)start["beginner_protected_days"])),
            };
            foreach (var setting in server.Master.PushNotifications)
            {
                player.PushNotify[(int)setting["id"]] = true;
            }

            // place the castle in the chosen direction (1 NE, 2 NW, 3 SE, 4 SW; 0 = random) of the map's centre (0, 0), away from the others
            var dir = directionId >= 1 && directionId <= 4 ? directionId : 1 + player.UserId % 4;
            var distance = 20 + 5 * Players.Count(p => p.WorldId == world.Id);
            var home = new VillageState
            {
                Id = nextVillageId++,
                Name = name + " Castle",
                X = dir == 1 || dir == 3 ? distance : -distance,
                Y = dir == 3 || dir == 4 ? distance : -distance,
                Type = 0,
                TroopMax = (int)start["village_troop_max"],
                CostLimit = (double)start["card_cost_limit"],
                PanelPatternId = (int)start["panel_pattern_id"],
            };
            foreach (var f in start["facilities"])
            {
                home.Facilities.Add(new FacilityState { PanelId = (int)f["panel_id"], FacilityId = (int)f["facility_id"], Level = (int)f["facility_level"] });
            }
            player.Villages.Add(home);

            if (server.Master.Card(cardNumber) == null) cardNumber = (int)server.Master.InitialCards.First();
            var first = AddCard(player, cardNumber);
            foreach (var n in start["cards"])
            {
                AddCard(player, (int)n);
            }
            // the tutorial has the player set the unit's first card
            player.Units.Add(new UnitState { UnitId = nextUnitId++, VillageId = home.Id, FrontCardId = TutorialForNewPlayers ? (int?)null : first.CardId });
            OpenUnits(player);

            Players.Add(player);
            return player;
        }

        /// <summary>Opens the castle's units that its level allows (unit_unlock_master: a second unit at level 2, a third at level 3), empty.</summary>
        public void OpenUnits(Player player)
        {
            var castle = player.Home.Facilities.First(f => f.FacilityId == 200);
            while (player.Units.Count(u => u.VillageId == player.Home.Id) < Math.Min(castle.Level, 1 + server.Master.Data["unit_unlock_master"].Count()))
            {
                player.Units.Add(new UnitState { UnitId = nextUnitId++, VillageId = player.Home.Id });
            }
        }

        /// <summary>Gives the player a new card of the master's card number, at full HP and morale.</summary>
        public CardState AddCard(Player player, int cardNumber)
        {
            var master = server.Master.Card(cardNumber);
            if (master == null) throw new ServerError(GameServer.RETENTION, "no card number " + cardNumber);
            var baseStatus = master["base_status"].Select(x => (double)x).ToList();
            var card = new CardState
            {
                CardId = nextCardId++,
                CardNumber = cardNumber,
                AbilityId = (int?)master["ability_id"] ?? 0,
            };
            card.Status.Add(baseStatus[0]);
            card.Status.AddRange(baseStatus);
            card.Skills.Add(new SkillState { SkillId = (int)master["skill_id"], Level = (int?)master["skill_level"] ?? 1 });
            player.Cards.Add(card);
            return card;
        }

        /// <summary>Two worlds (1 open, 2 in maintenance) and, in world 1, the demo user 1001 "DemoLord" (login token "demo-login-token") with a castle, a village and a territory, and a rival 1002 with a territory near them and eleven cards;
        /// world 3, an earlier world of the demo account (its player "DemoSage"), and world 4, open for take-over; in world 1, the user 1004 "Novice" in the tutorial;
        /// world 5, ended, with the rival account's player 1005.</summary>
        public void Seed()
        {
            var now = server.Clock();
            AnnounceUpdateDate = GameServer.Date(now.Date);
            Worlds.Add(new World
            {
                Id = 1, Name = "Fenno", Comment = "The open world of the stand-in", Current = true,
                Start = now.Date.AddDays(-30), End = now.Date.AddDays(90), CampaignUpdateDate = GameServer.Date(now.Date.AddDays(-1)),
            });
            Worlds.Add(new World
            {
                Id = 2, Name = "Ro", Comment = "A world in maintenance",
                Start = now.Date.AddDays(-10), End = now.Date.AddDays(110),
                MaintenanceComment = "World Ro is in maintenance.",
            });

            var demoAccount = new Account { LoginToken = "demo-login-token", FirstOwnerId = "demo-owner" };
            Accounts[demoAccount.LoginToken] = demoAccount;
            var dawn = AddAlliance(1, "Order of Dawn", "Friendly lords of the east");

            var demo = CreatePlayer(World(1), demoAccount.LoginToken, "DemoLord", 1, 1);
            demo.IsTutorial = false;
            demo.AllianceId = dawn.Id;
            demo.Cp = 500;
            demo.Sp = 100;
            demo.Money = 3000;
            demo.Mana = 3000;
            demo.Crystal = 20;
            demo.Fame = 120;
            demo.FameTotal = 340;
            demo.BeginnerProtectedDate = null;
            var home = demo.Home;
            home.Facilities.First(f => f.FacilityId == 200).Level = 2;
            OpenUnits(demo);
            home.Facilities.Add(new FacilityState { PanelId = 4, FacilityId = 206, Level = 1 });
            home.Facilities.Add(new FacilityState { PanelId = 5, FacilityId = 209, Level = 1 });
            var second = AddCard(demo, 2);
            AddCard(demo, 3);
            AddCard(demo, 5);
            demo.Units[0].MiddleCardId = second.CardId;
            demo.Cards.ForEach(c => c.TroopCount = 20);
            var village = new VillageState
            {
                Id = nextVillageId++, Name = "DemoLord Village", X = home.X + 3, Y = home.Y + 2, Type = 2,
                TroopMax = home.TroopMax, CostLimit = home.CostLimit, PanelPatternId = 1001,
            };
            village.Facilities.Add(new FacilityState { PanelId = 1, FacilityId = 201, Level = 1 });
            village.Facilities.Add(new FacilityState { PanelId = 2, FacilityId = 100, Level = 1 });
            village.Facilities.Add(new FacilityState { PanelId = 3, FacilityId = 100, Level = 1 });
            demo.Villages.Add(village);
            demo.Units.Add(new UnitState { UnitId = nextUnitId++, VillageId = village.Id, FrontCardId = 4 });    // the village's own unit: Garrick
            demo.Villages.Add(server.Territory(demo, home.X - 2, home.Y + 1));

            var rivalAccount = new Account { LoginToken = "rival-login-token", FirstOwnerId = "rival-owner" };
            Accounts[rivalAccount.LoginToken] = rivalAccount;
            var rival = CreatePlayer(World(1), rivalAccount.LoginToken, "Rival", 2, 4);
            rival.IsTutorial = false;
            rival.Villages.Add(server.Territory(rival, home.X + 2, home.Y - 2));
            foreach (var n in new[] { 1, 2, 3, 4, 5, 1, 2, 3, 4 })
            {
                AddCard(rival, n);    // eleven cards: the card list's second page
            }
            server.SeedDuel(demo, rival);

            // the take-over: the demo account's players of worlds 1 and 3 are its sources in world 4
            demo.Items["Gacha ticket"] = 1;
            Worlds.Add(new World
            {
                Id = 3, Name = "Kalevala", Comment = "An earlier world of the stand-in",
                Start = now.Date.AddDays(-200), End = now.Date.AddDays(5),
            });
            Worlds.Add(new World
            {
                Id = 4, Name = "Pohjola", Comment = "A new world: carry your cards from the earlier worlds",
                Start = now.Date, End = now.Date.AddDays(120), TakingOver = true,
            });
            var sage = CreatePlayer(World(3), demoAccount.LoginToken, "DemoSage", 2, 2);
            sage.IsTutorial = false;
            sage.Cp = 300;
            sage.Items["Gacha ticket"] = 2;
            sage.Items["Stamina potion"] = 3;
            var strong = AddCard(sage, 3);
            strong.UnionCount = 20;
            strong.Status = new List<double> { 6000, 6000, 2000, 2500, 1000, 2, 40 };

            // a lord of world 1 still in the tutorial, on its first key quest, the unit still empty (token "novice-login-token")
            var noviceAccount = new Account { LoginToken = "novice-login-token", FirstOwnerId = "novice-owner" };
            Accounts[noviceAccount.LoginToken] = noviceAccount;
            TutorialForNewPlayers = true;
            CreatePlayer(World(1), noviceAccount.LoginToken, "Novice", 1, 4);
            TutorialForNewPlayers = false;

            // world 5 has ended (its login is the record only, is_history_mode): the rival's player "Rival" (user 1005) is there
            Worlds.Add(new World
            {
                Id = 5, Name = "Tuonela", Comment = "A world that has ended",
                Start = now.Date.AddDays(-400), End = now.Date.AddDays(-3),
            });
            CreatePlayer(World(5), rivalAccount.LoginToken, "Rival", 2, 4);
        }
    }
}
