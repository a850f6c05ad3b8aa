// Stands in for PlayFab's server API calls the game server makes for clans: a mail into a player's user data "Inbox"
// (clan invitations, clan mail) and the cards a player has of an ability (clan donations).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;

namespace PlayFab
{
    /// <summary>
    /// The game server runs in its own process, so what it hands a player waits in PlayFabStandIn.Folder/ServerData/
    /// &lt;PlayFabId&gt;.drops.json until that player's client next calls PlayFab: the mails are then added to its "Inbox"
    /// ({"listInboxes":[...]}, each with the next id) and the card counts set as its items' "item_exp".
    /// </summary>
    public static class PlayFabServerDrops
    {
        static readonly object gate = new object();

        class Drops
        {
            public List<JObject> Mails = new List<JObject>();
            public Dictionary<string, int> Cards = new Dictionary<string, int>();
        }

        static string DropPath(string playFabId)
        {
            return Path.Combine(PlayFabStandIn.Folder, "ServerData", string.Concat((playFabId ?? "").Split(Path.GetInvalidFileNameChars())) + ".drops.json");
        }

        static void Change(string playFabId, Action<Drops> change)
        {
            lock (gate)
            {
                string path = DropPath(playFabId);
                Drops d = File.Exists(path) ? JsonConvert.DeserializeObject<Drops>(File.ReadAllText(path)) : new Drops();
                change(d);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path + ".tmp", JsonConvert.SerializeObject(d));
                File.Move(path + ".tmp", path, true);
            }
        }

        /// <summary>Server API: a mail of the type (MailType) into the player's inbox.</summary>
        public static void AddInbox(string playFabId, int type, string title, string content)
        {
            Change(playFabId, d => d.Mails.Add(new JObject { ["t"] = type, ["mt"] = title, ["mc"] = content, ["dt"] = DateTime.UtcNow.ToString("o") }));
        }

        /// <summary>Server API: the cards (exp) the player now has of the item of that id.</summary>
        public static void SetItemExp(string playFabId, string itemId, int exp)
        {
            Change(playFabId, d => d.Cards[itemId] = exp);
        }

        /// <summary>Hands the player what the game server left for them; returns the player.</summary>
        internal static PlayFabStandIn.Player Take(PlayFabStandIn.Player p)
        {
            string path = DropPath(p.PlayFabId);
            if (!File.Exists(path)) return p;
            Drops d;
            lock (gate)
            {
                try { d = JsonConvert.DeserializeObject<Drops>(File.ReadAllText(path)); File.Delete(path); }
                catch (IOException) { return p; }
            }
            if (d.Mails.Count > 0)
            {
                UserDataRecord rec;
                JObject inbox = p.UserData.TryGetValue("Inbox", out rec) && !string.IsNullOrEmpty(rec.Value) ? JObject.Parse(rec.Value) : new JObject();
                JArray list = inbox["listInboxes"] as JArray ?? new JArray();
                int id = list.Select(m => (int?)m["id"] ?? 0).DefaultIfEmpty(0).Max();
                foreach (JObject m in d.Mails) { m["id"] = ++id; list.Add(m); }
                inbox["listInboxes"] = list;
                p.UserData["Inbox"] = new UserDataRecord { Value = inbox.ToString(Formatting.None), LastUpdated = DateTime.UtcNow, Permission = UserDataPermission.Private };
                p.UserDataVersion++;
            }
            foreach (var kv in d.Cards)
            {
                ItemInstance item = p.Inventory.FirstOrDefault(i => i.ItemId == kv.Key);
                if (item == null) continue;
                if (item.CustomData == null) item.CustomData = new Dictionary<string, string>();
                item.CustomData["item_exp"] = kv.Value.ToString();
            }
            PlayFabStandIn.Save();
            return p;
        }
    }
}
