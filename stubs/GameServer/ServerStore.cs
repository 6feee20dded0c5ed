// Stand-in for the game's web server data: the one store behind GameServer.Server, kept in
// persistentDataPath/gameserver.json (read on first use, written on each change), so it lasts
// between runs and a user can put entries in by editing that file.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GameServer
{
    /// <summary>
    /// Everything the server keeps: ruby logs, items waiting to be received and saved data per
    /// user id, the stage ranking, the purchase log and the current version. Tests may put
    /// entries in and Reset it.
    /// </summary>
    public static class ServerStore
    {
        /// <summary>The store's file in persistentDataPath.</summary>
        public const string FileName = "gameserver.json";

        public class RubyLog
        {
            public int amount;
            public bool claimed;
        }

        public class RankEntry
        {
            public string player_id;
            public string nick_name;
            public int score;
        }

        public class Purchase
        {
            public string user_id;
            public string order_id;
            public string purchase_value;
            public string iso_code;
            public string agent;
        }

        // The file's content: user ids map to their entries; a saved value is text or JSON.
        class Data
        {
            public string current_version;
            public Dictionary<string, List<string>> items = new Dictionary<string, List<string>>();
            public Dictionary<string, List<RubyLog>> ruby_changes = new Dictionary<string, List<RubyLog>>();
            public Dictionary<string, Dictionary<string, JToken>> user_data = new Dictionary<string, Dictionary<string, JToken>>();
            public List<RankEntry> ranks = new List<RankEntry>();
            public List<Purchase> purchases = new List<Purchase>();
        }

        static Data data;
        static string loadedFrom;

        static string FilePath
        {
            get { return Path.Combine(Application.PersistentPath, FileName); }
        }

        // Reads the file on first use, and again when persistentDataPath has changed.
        static Data Store
        {
            get
            {
                string path = FilePath;
                if (loadedFrom != path)
                {
                    data = (File.Exists(path) ? JsonConvert.DeserializeObject<Data>(File.ReadAllText(path)) : null) ?? new Data();
                    loadedFrom = path;
                }
                return data;
            }
        }

        static void Save()
        {
            File.WriteAllText(Path.Combine(Application.persistentDataPath, FileName), JsonConvert.SerializeObject(Store, Formatting.Indented));
        }

        public static IReadOnlyList<Purchase> Purchases { get { return Store.purchases; } }

        /// <summary>The version the server names as current, or null when the file sets none.</summary>
        public static string CurrentVersion { get { return Store.current_version; } }

        /// <summary>Empties the store in memory; the file follows on the next change.</summary>
        public static void Reset()
        {
            data = new Data();
            loadedFrom = FilePath;
        }

        // ----- ruby logs: a positive amount is a grant, a negative one a deduction

        public static void AddRubyChange(string userId, int amount)
        {
            if (!Store.ruby_changes.TryGetValue(userId, out var logs))
            {
                logs = new List<RubyLog>();
                Store.ruby_changes[userId] = logs;
            }
            logs.Add(new RubyLog { amount = amount });
            Save();
        }

        /// <summary>Sum of the changes not claimed yet.</summary>
        public static int PendingRuby(string userId)
        {
            if (!Store.ruby_changes.TryGetValue(userId, out var logs))
            {
                return 0;
            }
            return logs.Where(l => !l.claimed).Sum(l => l.amount);
        }

        /// <summary>Marks every open change claimed and returns their sum (0 when none).</summary>
        public static int ClaimRuby(string userId)
        {
            int sum = PendingRuby(userId);
            if (Store.ruby_changes.TryGetValue(userId, out var logs))
            {
                foreach (var log in logs)
                {
                    log.claimed = true;
                }
                Save();
            }
            return sum;
        }

        // ----- items to receive, each a code followed by its amount (e.g. "ruby100")

        public static void AddItem(string userId, string code, long amount)
        {
            if (!Store.items.TryGetValue(userId, out var list))
            {
                list = new List<string>();
                Store.items[userId] = list;
            }
            list.Add(code + amount);
            Save();
        }

        public static List<string> ItemsFor(string userId, bool take)
        {
            if (!Store.items.TryGetValue(userId, out var list))
            {
                return new List<string>();
            }
            var copy = new List<string>(list);
            if (take && list.Count > 0)
            {
                list.Clear();
                Save();
            }
            return copy;
        }

        // ----- saved user data by key

        public static void SaveUserData(string userId, string key, string value)
        {
            if (!Store.user_data.TryGetValue(userId, out var saved))
            {
                saved = new Dictionary<string, JToken>();
                Store.user_data[userId] = saved;
            }
            saved[key] = value;
            Save();
        }

        /// <summary>The saved value (JSON put in the file comes back as its text), or null when
        /// nothing was saved under that key.</summary>
        public static string LoadUserData(string userId, string key)
        {
            if (Store.user_data.TryGetValue(userId, out var saved) && saved.TryGetValue(key, out var value) && value != null)
            {
                return value.Type == JTokenType.String ? (string)value : value.ToString(Formatting.None);
            }
            return null;
        }

        // ----- stage ranking: one entry per player, keeping the best score sent

        public static void SubmitScore(string playerId, string nickName, int score)
        {
            var entry = Store.ranks.FirstOrDefault(r => r.player_id == playerId);
            if (entry == null)
            {
                entry = new RankEntry { player_id = playerId, score = score };
                Store.ranks.Add(entry);
            }
            entry.nick_name = nickName;
            if (score > entry.score)
            {
                entry.score = score;
            }
            Save();
        }

        /// <summary>1 + the number of players with a higher score.</summary>
        public static int RankOf(int score)
        {
            return 1 + Store.ranks.Count(r => r.score > score);
        }

        public static int RankCount { get { return Store.ranks.Count; } }

        public static List<RankEntry> Top(int count)
        {
            return Store.ranks.OrderByDescending(r => r.score).Take(count).ToList();
        }

        // ----- purchase log

        public static void AddPurchase(Purchase purchase)
        {
            Store.purchases.Add(purchase);
            Save();
        }
    }
}
