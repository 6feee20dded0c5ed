// Stand-in for the game's web server (the *.example hosts in src/): answers its paths in process
// from what it is sent, the store (ServerStore, a file a user can edit) and the machine's clock.
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GameServer
{
    public class ServerAnswer
    {
        public long code;
        public string text;

        public ServerAnswer(long code, string text)
        {
            this.code = code;
            this.text = text;
        }
    }

    public static class Server
    {
        /// <summary>Length of the top list the ranking paths send.</summary>
        public const int TopCount = 10;

        /// <summary>The requests carry no costume, so every ranker wears the first outfit.</summary>
        const string DefaultCostume = "0/0/0/0/0";

        /// <summary>True for the game's own hosts, which this server answers.</summary>
        public static bool Serves(Uri uri)
        {
            return (uri.Scheme == "http" || uri.Scheme == "https")
                && uri.Host.EndsWith(".example", StringComparison.OrdinalIgnoreCase);
        }

        public static ServerAnswer Handle(string method, Uri uri)
        {
            string[] parts = uri.AbsolutePath.Trim('/').Split('/');
            Dictionary<string, string> query = ParseQuery(uri.Query);
            bool get = method == "GET";

            // api/server_time, api/server_day, api/current_version
            if (get && Is(parts, "api", "server_time"))
            {
                // The date sits at characters 9-18: {"time":"MM/dd/yyyy HH:mm:ss"}
                return Ok(Json("time", DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture)));
            }
            if (get && Is(parts, "api", "server_day"))
            {
                // The weekday sits at characters 8-10: {"day":"sat"}
                string day = DateTime.Now.ToString("ddd", CultureInfo.InvariantCulture).ToLowerInvariant();
                return Ok(Json("day", day));
            }
            if (get && Is(parts, "api", "current_version"))
            {
                // The store file's current_version, else this program's own.
                return Ok(Json("version", ServerStore.CurrentVersion ?? Application.version));
            }

            // api/ruby/{id} (look) and api/ruby_change/{id} (claim)
            if (get && parts.Length == 3 && parts[0] == "api" && parts[1] == "ruby")
            {
                return Ok(Json("ruby_change", ServerStore.PendingRuby(parts[2])));
            }
            if (get && parts.Length == 3 && parts[0] == "api" && parts[1] == "ruby_change")
            {
                return Ok(Json("ruby_change", ServerStore.ClaimRuby(parts[2])));
            }

            // api/v1/users/{id}/...
            if (parts.Length >= 5 && parts[0] == "api" && parts[1] == "v1" && parts[2] == "users")
            {
                return HandleUser(method, parts, query);
            }

            // api/v1/ranks/{total|top|user}/stage
            if (get && parts.Length == 5 && parts[0] == "api" && parts[1] == "v1" && parts[2] == "ranks" && parts[4] == "stage")
            {
                return HandleRank(parts[3], query);
            }

            return NotFound();
        }

        static ServerAnswer HandleUser(string method, string[] parts, Dictionary<string, string> query)
        {
            string id = parts[3];

            // users/{id}/receive_item?readOnly=n: the items waiting, "code+amount" joined by commas;
            // they are handed over (removed) unless readOnly is y/true.
            if (method == "GET" && parts.Length == 5 && parts[4] == "receive_item")
            {
                bool take = !IsTrue(Get(query, "readOnly"));
                return Ok(Json("sendItem", string.Join(",", ServerStore.ItemsFor(id, take))));
            }

            // users/{id}/data/{key}: the data saved under that key, or 404 when none.
            if (method == "GET" && parts.Length == 6 && parts[4] == "data")
            {
                string value = ServerStore.LoadUserData(id, parts[5]);
                return value == null ? NotFound() : Ok(Json("value", value));
            }

            // users/{id}/purchase?user_id=&order_id=&purchase_value=&iso_code=&agent=: logged.
            if (method == "POST" && parts.Length == 5 && parts[4] == "purchase")
            {
                var purchase = new ServerStore.Purchase
                {
                    user_id = id,
                    order_id = Get(query, "order_id"),
                    purchase_value = Get(query, "purchase_value"),
                    iso_code = Get(query, "iso_code"),
                    agent = Get(query, "agent")
                };
                ServerStore.AddPurchase(purchase);
                return Ok(JsonConvert.SerializeObject(purchase));
            }

            return NotFound();
        }

        static ServerAnswer HandleRank(string kind, Dictionary<string, string> query)
        {
            if (kind != "total" && kind != "user" && kind != "top")
            {
                return NotFound();
            }

            // A score sent is the caller's: the one local player of this machine.
            ILocalUser user = Social.localUser;
            string score = Get(query, "score");
            if (score != null)
            {
                if (!int.TryParse(score, NumberStyles.Integer, CultureInfo.InvariantCulture, out int value))
                {
                    return new ServerAnswer(400, "{\"error\":\"bad score\"}");
                }
                ServerStore.SubmitScore(user.id, user.userName, value);
            }

            JArray top = new JArray();
            foreach (var entry in ServerStore.Top(TopCount))
            {
                top.Add(new JObject
                {
                    ["rank"] = ServerStore.RankOf(entry.score),
                    ["nick_name"] = entry.nick_name,
                    ["score"] = entry.score,
                    ["costume"] = DefaultCostume
                });
            }

            if (kind == "top")
            {
                return Ok(top.ToString(Formatting.None));
            }
            if (score == null)
            {
                return new ServerAnswer(400, "{\"error\":\"score missing\"}");
            }

            var mine = ServerStore.Top(int.MaxValue).Find(r => r.player_id == user.id);
            int myRank = ServerStore.RankOf(mine.score);
            JObject answer = new JObject();
            if (kind == "total")
            {
                answer["myRank"] = myRank;
                answer["topRank"] = top;
            }
            else
            {
                answer["rank"] = myRank;
            }
            answer["total"] = ServerStore.RankCount;
            return Ok(answer.ToString(Formatting.None));
        }

        static bool Is(string[] parts, string a, string b)
        {
            return parts.Length == 2 && parts[0] == a && parts[1] == b;
        }

        static bool IsTrue(string value)
        {
            return value == "y" || value == "true";
        }

        static string Get(Dictionary<string, string> query, string key)
        {
            return query.TryGetValue(key, out var value) ? value : null;
        }

        static Dictionary<string, string> ParseQuery(string query)
        {
            var result = new Dictionary<string, string>();
            foreach (string pair in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                string key = eq < 0 ? pair : pair.Substring(0, eq);
                string value = eq < 0 ? "" : pair.Substring(eq + 1);
                result[Uri.UnescapeDataString(key)] = Uri.UnescapeDataString(value.Replace('+', ' '));
            }
            return result;
        }

        static string Json(string key, object value)
        {
            return new JObject { [key] = JToken.FromObject(value) }.ToString(Formatting.None);
        }

        static ServerAnswer Ok(string text)
        {
            return new ServerAnswer(200, text);
        }

        static ServerAnswer NotFound()
        {
            return new ServerAnswer(404, "{\"error\":\"not found\"}");
        }
    }
}
