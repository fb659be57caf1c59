// Stand-in for the game server (not the real server): the master data read from master.json (cards,
// card abilities, skills, facilities with levels, small masters, unit unlock messages, map tiles,
// charge items, CP products (MyCard's apart), lot cards, the new player's start, asset bundle names), its versions,
// and the /master/* endpoints, /master/resource_info.php naming the blank bundles under /bundles/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FennoRo.Stubs
{
    public class MasterFile
    {
        readonly Dictionary<string, string> versions = new Dictionary<string, string>();

        MasterFile(JObject data)
        {
            Data = data;
            foreach (var property in data.Properties())
            {
                // a section's version is a hash of its content, so the client's master caches follow edits of the file
                var bytes = SHA1.HashData(Encoding.UTF8.GetBytes(property.Value.ToString(Formatting.None)));
                versions[property.Name] = Convert.ToHexString(bytes, 0, 4).ToLowerInvariant();
            }
        }

        public static MasterFile Load(string path)
        {
            return new MasterFile(JObject.Parse(File.ReadAllText(path)));
        }

        /// <summary>The whole file; each master section is named by its response key.</summary>
        public JObject Data { get; private set; }

        public string Version(string section)
        {
            return versions[section];
        }

        public JObject NewPlayer { get { return (JObject)Data["new_player"]; } }
        public JArray InitialCards { get { return (JArray)Data["initial_card"]; } }
        public JArray PushNotifications { get { return (JArray)Data["push_notification"]; } }

        public JObject Card(int cardNumber)
        {
            return Data["card_character_mst"].Cast<JObject>().FirstOrDefault(c => (int)c["card_number"] == cardNumber);
        }

        public JObject Facility(int facilityId)
        {
            return Data["facility_mst"].Cast<JObject>().FirstOrDefault(f => (int)f["facility_id"] == facilityId);
        }

        public JObject FacilityLevel(int facilityId, int level)
        {
            var facility = Facility(facilityId);
            return facility == null ? null : facility["facility_level_mst"].Cast<JObject>().FirstOrDefault(l => (int)l["level"] == level);
        }

        /// <summary>The population a facility gives at a level: the sum of its levels' population up to it.</summary>
        public int Population(int facilityId, int level)
        {
            var facility = Facility(facilityId);
            return facility == null ? 0 : facility["facility_level_mst"].Where(l => (int)l["level"] <= level).Sum(l => (int)l["population"]);
        }

        /// <summary>Asset bundle names: the file's list, plus each card's thumbnail sheet, illustration and detail picture.</summary>
        public IEnumerable<string> Bundles()
        {
            var names = Data["bundles"].Select(x => (string)x).ToList();
            foreach (var card in Data["card_character_mst"])
            {
                names.Add("CardThumb_" + (((int)card["character_id"] - 1) / 48 + 1).ToString("d3"));
                names.Add("CardIllust_" + ((int)card["card_number"]).ToString("d4"));
                names.Add("CardDetail_" + ((int)card["card_number"]).ToString("d4"));
            }
            return names.Distinct();
        }
    }

    public partial class GameServer
    {
        void RegisterMasters()
        {
            Route("/master/card_master.php", CardMaster);
            Route("/master/card_ability_master.php", a => Section("card_ability_mst"));
            Route("/master/facility_master.php", FacilityMaster);
            Route("/master/skill_master.php", SkillMaster);
            Route("/master/small_masters.php", a => Section("small_masters"));
            Route("/master/unit_unlock_master.php", a => Section("unit_unlock_master"));
            Route("/master/map_tile_master.php", a => Section("map_tile_mst"));
            Route("/master/item_master.php", a => Section("charge_item_mst"));
            Route("/master/product_master.php", ProductMaster);
            Route("/master/lot_card_master.php", LotCardMaster);
            Route("/master/resource_info.php", ResourceInfo);
        }

        JObject Section(string key)
        {
            return new JObject { [key] = Master.Data[key].DeepClone() };
        }

        /// <summary>A master list, or only its rows whose field equals the call's optional filter argument.</summary>
        JObject Filtered(string key, string field, int? value)
        {
            var rows = Master.Data[key].Where(r => value == null || (int)r[field] == value);
            return new JObject { [key] = new JArray(rows.Select(r => r.DeepClone())) };
        }

        JObject CardMaster(JObject args)
        {
            return Filtered("card_character_mst", "card_number", (int?)args["card_number"]);
        }

        JObject FacilityMaster(JObject args)
        {
            return Filtered("facility_mst", "facility_id", (int?)args["facility_id"]);
        }

        JObject SkillMaster(JObject args)
        {
            return Filtered("skill_mst", "skill_id", (int?)args["skill_id"]);
        }

        JObject ProductMaster(JObject args)
        {
            return new JObject
            {
                ["solleren_smartict_unregistered"] = false,
                ["cp_product_mst"] = Master.Data[(string)args["device_name"] == "ANDROID-MYCARD" ? "mycard_product_mst" : "cp_product_mst"].DeepClone(),
                ["campaign_message"] = null,
                ["maintenance_message"] = null,
            };
        }

        /// <summary>The cards a lot (1 gold, 2 silver) can draw.</summary>
        JObject LotCardMaster(JObject args)
        {
            var lots = (JObject)Master.Data["lot_card_mst"];
            var cards = lots[((int?)args["lot_type"] ?? 1).ToString()];
            return new JObject { ["lot_card_mst"] = cards != null ? cards.DeepClone() : new JArray() };
        }

        /// <summary>Every asset bundle at a url of this stand-in; the file name (less extension) is the bundle's name.</summary>
        JObject ResourceInfo(JObject args)
        {
            var version = (string)args["version"] ?? "1";
            return new JObject
            {
                ["resource_info"] = new JArray(Master.Bundles().Select(name => new JObject
                {
                    ["version"] = version,
                    ["url"] = BaseUrl + "/bundles/" + name + ".unity3d",
                })),
            };
        }
    }
}
