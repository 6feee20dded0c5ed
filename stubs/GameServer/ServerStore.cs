// Stand-in for the game's web server data: the one in-memory store behind GameServer.Server.
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    /// <summary>
    /// Everything the server keeps: ruby logs, items waiting to be received and saved data per
    /// user id, the stage ranking and the purchase log. Tests may put entries in and Reset it.
    /// </summary>
    public static class ServerStore
    {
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

        static readonly Dictionary<string, List<RubyLog>> rubyLogs = new Dictionary<string, List<RubyLog>>();
        static readonly Dictionary<string, List<string>> items = new Dictionary<string, List<string>>();
        static readonly Dictionary<string, Dictionary<string, string>> userData = new Dictionary<string, Dictionary<string, string>>();
        static readonly List<RankEntry> ranks = new List<RankEntry>();
        static readonly List<Purchase> purchases = new List<Purchase>();

        public static IReadOnlyList<Purchase> Purchases { get { return purchases; } }

        public static void Reset()
        {
            rubyLogs.Clear();
            items.Clear();
            userData.Clear();
            ranks.Clear();
            purchases.Clear();
        }

        // ----- ruby logs: a positive amount is a grant, a negative one a deduction

        public static void AddRubyChange(string userId, int amount)
        {
            if (!rubyLogs.TryGetValue(userId, out var logs))
            {
                logs = new List<RubyLog>();
                rubyLogs[userId] = logs;
            }
            logs.Add(new RubyLog { amount = amount });
        }

        /// <summary>Sum of the changes not claimed yet.</summary>
        public static int PendingRuby(string userId)
        {
            if (!rubyLogs.TryGetValue(userId, out var logs))
            {
                return 0;
            }
            return logs.Where(l => !l.claimed).Sum(l => l.amount);
        }

        /// <summary>Marks every open change claimed and returns their sum (0 when none).</summary>
        public static int ClaimRuby(string userId)
        {
            int sum = PendingRuby(userId);
            if (rubyLogs.TryGetValue(userId, out var logs))
            {
                foreach (var log in logs)
                {
                    log.claimed = true;
                }
            }
            return sum;
        }

        // ----- items to receive, each a code followed by its amount (e.g. "ruby100")

        public static void AddItem(string userId, string code, long amount)
        {
            if (!items.TryGetValue(userId, out var list))
            {
                list = new List<string>();
                items[userId] = list;
            }
            list.Add(code + amount);
        }

        public static List<string> ItemsFor(string userId, bool take)
        {
            if (!items.TryGetValue(userId, out var list))
            {
                return new List<string>();
            }
            var copy = new List<string>(list);
            if (take)
            {
                list.Clear();
            }
            return copy;
        }

        // ----- saved user data by key

        public static void SaveUserData(string userId, string key, string value)
        {
            if (!userData.TryGetValue(userId, out var data))
            {
                data = new Dictionary<string, string>();
                userData[userId] = data;
            }
            data[key] = value;
        }

        /// <summary>The saved value, or null when nothing was saved under that key.</summary>
        public static string LoadUserData(string userId, string key)
        {
            if (userData.TryGetValue(userId, out var data) && data.TryGetValue(key, out var value))
            {
                return value;
            }
            return null;
        }

        // ----- stage ranking: one entry per player, keeping the best score sent

        public static void SubmitScore(string playerId, string nickName, int score)
        {
            var entry = ranks.FirstOrDefault(r => r.player_id == playerId);
            if (entry == null)
            {
                entry = new RankEntry { player_id = playerId, score = score };
                ranks.Add(entry);
            }
            entry.nick_name = nickName;
            if (score > entry.score)
            {
                entry.score = score;
            }
        }

        /// <summary>1 + the number of players with a higher score.</summary>
        public static int RankOf(int score)
        {
            return 1 + ranks.Count(r => r.score > score);
        }

        public static int RankCount { get { return ranks.Count; } }

        public static List<RankEntry> Top(int count)
        {
            return ranks.OrderByDescending(r => r.score).Take(count).ToList();
        }

        // ----- purchase log

        public static void AddPurchase(Purchase purchase)
        {
            purchases.Add(purchase);
        }
    }
}
