// Stand-in for the game's web server (ApiManager's HOST, "<Controller>/<Action>" routes): a small console
// program listening on http://127.0.0.1:<port>/ that keeps all its state in memory and answers only the
// routes a line of src calls, with the JSON keys the client's response classes declare.
// Start: mono Server.exe [port] (default 5055); point the game at it with
// GAME_API_HOST=http://127.0.0.1:<port>/gateway/api/. It runs until it is killed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using LitJson;

namespace Server
{
    public static class Program
    {
        const int DefaultPort = 5055;
        const string PromoKey = "PROMO_DECODE_KEY";
        const int MapPrivate = 0, MapPublic = 1; // DataNode.LabyrinthForSale.private_use / public1

        class User { public int Id; public string Name; public string UserData; }
        class RankEntry { public int UserId; public string Column; public int Version; public int Value; public DateTime At; }
        class Map { public int Id, Owner, Status, DownCount; public string Title, Description, Length, MapData; public DateTime CreateTime; }
        class Download { public int Id, UserId, MapId; }
        class Code { public int Category, Count, UsedBy; public bool Used; }
        class Battle { public int UserId; public int? Score; public bool Settled; }
        class Challenge
        {
            public int Id, Creator, Count, Stake, Opponent, BestScore;
            public string Password;
            public int? CreatorScore;
            public DateTime OverAt;
            public bool CreatorSettled;
            public List<Battle> Battles = new List<Battle>();
            public bool Expired => DateTime.Now >= OverAt;
            public int Scored => Battles.Count(b => b.Score != null);
            public int Status => Expired || Scored >= Count ? 1 : 0; // 0 running, 1 may be settled
            // The creator wins a battle unless the challenger scores higher (Establish.cs tip text).
            public int Wins => Battles.Count(b => b.Score != null && b.Score <= CreatorScore);
            public int Losses => Battles.Count(b => b.Score != null && b.Score > CreatorScore);
        }

        class Refusal { public bool Result; public string ErrorMsg; }

        static readonly List<User> users = new List<User>();
        static readonly List<RankEntry> ranks = new List<RankEntry>();
        static readonly List<object> notices = new List<object> // plain notices, answered to a request that names its game (GameId); none without one
        {
            new { Id = 1, NoticeTitle = "Welcome", NoticeContent = "Welcome. Good luck with your mazes!" },
            new { Id = 2, NoticeTitle = "Challenges", NoticeContent = "Create a challenge, stake your leaves and let other players try to beat your score." },
        };
        static readonly List<Map> maps = new List<Map>();
        static readonly List<Download> downloads = new List<Download>();
        static readonly Dictionary<string, Code> codes = new Dictionary<string, Code>();
        static readonly List<Challenge> challenges = new List<Challenge>();
        static readonly Random random = new Random();

        class Route
        {
            public Func<Req, object> Handle;
            public string[] Keys; // the parameters ApiManager sends, in order
            public Route(Func<Req, object> handle, params string[] keys) { Handle = handle; Keys = keys; }
        }

        static readonly Dictionary<string, Route> routes = new Dictionary<string, Route>(StringComparer.OrdinalIgnoreCase)
        {
            ["Rank/Create2"] = new Route(RankCreate),
            ["Rank/Update2"] = new Route(RankUpdate, "UserId", "RankColumn", "RankValue", "Version"),
            ["Rank/List"] = new Route(RankList, "GameId", "RankColumn", "RankSize", "UserId", "RankCycle", "Version"),
            ["Time/GetServiceTime"] = new Route(r => DateTime.Now.ToString("yyyyMMdd")),
            ["Notice/List"] = new Route(r => new { List = r.Str("GameId") == null ? new List<object>() : notices }, "GameId"),
            ["User/UploadUserData"] = new Route(UploadUserData, "UserId", "UserData"),
            ["CustomMap/Upload"] = new Route(MapUpload, "UserId", "Title", "Description", "Length", "MapData"),
            ["CustomMap/List"] = new Route(MapList, "UserId"),
            ["CustomMap/Update"] = new Route(MapUpdate, "Id", "Title", "Description", "Status"),
            ["CustomMap/Info"] = new Route(MapInfo, "Id"),
            ["CustomMap/ShopList"] = new Route(MapShopList, "GameId", "PageSize", "PageNumber", "Title"),
            ["CustomMap/DownloadMap"] = new Route(MapDownload, "Id", "UserId"),
            ["CustomMap/DownloadList"] = new Route(MapDownloadList, "UserId"),
            ["Promotion/ReceivePromotionAward"] = new Route(PromoReceive, "PromotionCode", "UserId"),
            ["Promotion/GeneratePromotionAward"] = new Route(PromoGenerate, "UserId", "GameId", "AwardCategory", "AwardCount"),
            ["Promotion/AddPromotionAward"] = new Route(PromoAdd, "PromotionCode", "PromotionType", "AwardCount"),
            ["Challenge/CreateChallenge"] = new Route(ChallengeCreate, "UserId", "ChallengeCount", "SingleStake", "Password", "Opponent", "TimeLimit", "BestScore"),
            ["Challenge/CreateChallengeBattle"] = new Route(ChallengeJoin, "UserId", "ChallengeId"),
            ["Challenge/UploadScore"] = new Route(ChallengeUploadScore, "UserId", "ChallengeId", "Score"),
            ["Challenge/List"] = new Route(ChallengeList, "UserId", "Score", "ChallengeId", "PageSize", "PageNumber"),
            ["Challenge/MyJoinList"] = new Route(MyJoinList, "UserId", "PageSize", "PageNumber"),
            ["Challenge/MyJoinData"] = new Route(MyJoinData, "UserId", "ChallengeId"),
            ["Challenge/MyCreateList"] = new Route(MyCreateList, "UserId", "PageSize", "PageNumber"),
            ["Challenge/MyCreateData"] = new Route(MyCreateData, "UserId", "ChallengeId"),
            ["Challenge/Settle"] = new Route(Settle, "UserId", "ChallengeId"),
        };

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("listening on http://127.0.0.1:" + port + "/");
            // One request at a time, so the state needs no locks; it runs until it is killed.
            while (true)
            {
                var context = listener.GetContext();
                try { Serve(context); }
                catch (Exception e) { Console.WriteLine("error " + e.GetType().Name + ": " + e.Message); }
                finally { context.Response.Close(); }
            }
        }

        static void Serve(HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath.TrimEnd('/');
            string[] parts = path.Split('/');
            string name = parts.Length >= 2 ? parts[parts.Length - 2] + "/" + parts[parts.Length - 1] : path;
            string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
            Route route;
            if (!routes.TryGetValue(name, out route))
            {
                Write(context.Response, 404, "text/plain", "no such route");
                Console.WriteLine(request.HttpMethod + " " + name + " -> 404 no such route");
                return;
            }
            string rawQuery = request.RawUrl.Contains("?") ? request.RawUrl.Substring(request.RawUrl.IndexOf('?') + 1) : "";
            var req = new Req { Body = body, Fields = Split(request.HttpMethod == "GET" ? rawQuery : body, route.Keys) };
            object answer = route.Handle(req);
            string log;
            if (answer is string)
            {
                Write(context.Response, 200, "text/plain", (string)answer);
                log = (string)answer;
            }
            else
            {
                string json = JsonMapper.ToJson(answer);
                Write(context.Response, 200, "application/json", json);
                log = answer is Refusal ? "refused: " + ((Refusal)answer).ErrorMsg : "ok";
            }
            Console.WriteLine(request.HttpMethod + " " + name + " -> " + log);
        }

        static void Write(HttpListenerResponse response, int status, string type, string text)
        {
            byte[] bytes = new UTF8Encoding(false).GetBytes(text);
            response.StatusCode = status;
            response.ContentType = type + "; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        // A query string or form body as a real server reads it: pairs split on '&' and '=', each key and value
        // URL-decoded ('+' is a space). Only the route's own keys count, the first value of each; an empty value counts as absent.
        static Dictionary<string, string> Split(string raw, string[] keys)
        {
            var fields = new Dictionary<string, string>();
            foreach (string pair in raw.Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq < 0) continue;
                string key = WebUtility.UrlDecode(pair.Substring(0, eq)), value = WebUtility.UrlDecode(pair.Substring(eq + 1));
                if (Array.IndexOf(keys, key) < 0 || fields.ContainsKey(key)) continue;
                if (value != "") fields[key] = value;
            }
            return fields;
        }

        class Req
        {
            public string Body;
            public Dictionary<string, string> Fields;
            public string Str(string key) { string v; return Fields.TryGetValue(key, out v) ? v : null; }
            public int Int(string key, int absent = 0) { int n; return int.TryParse(Str(key)?.Trim(), out n) ? n : absent; }
            public int? OptInt(string key) { int n; return int.TryParse(Str(key)?.Trim(), out n) ? n : (int?)null; }
        }

        static Refusal No(string message) { return new Refusal { Result = false, ErrorMsg = message }; }
        static User FindUser(int id) { return users.FirstOrDefault(u => u.Id == id && id != 0); }
        static string NameOf(int id) { var u = FindUser(id); return u != null ? u.Name : ""; }
        static string Percent(int part, int whole) { return (whole == 0 ? 0 : (part * 100 + whole / 2) / whole) + "%"; }
        static List<T> Page<T>(List<T> all, int size, int number, out bool next)
        {
            if (size <= 0) size = 10;
            if (number <= 0) number = 1;
            next = all.Count > size * number;
            return all.Skip(size * (number - 1)).Take(size).ToList();
        }

        // ---- Rank ----

        static object RankCreate(Req r)
        {
            string name = null;
            try
            {
                JsonData json = JsonMapper.ToObject(r.Body);
                if (json.IsObject && json.Keys.Contains("UserName") && json["UserName"] != null && json["UserName"].IsString)
                    name = ((string)json["UserName"]).Trim();
            }
            catch (Exception) { }
            if (string.IsNullOrEmpty(name)) return No("no name");
            if (users.Any(u => string.Equals(u.Name, name, StringComparison.OrdinalIgnoreCase))) return No("the name is taken");
            var user = new User { Id = users.Count + 1, Name = name };
            users.Add(user);
            return new { Result = true, UserId = user.Id };
        }

        static object RankUpdate(Req r)
        {
            if (FindUser(r.Int("UserId")) == null) return No("unknown user");
            if (r.Str("RankColumn") == null) return No("no rank column");
            ranks.Add(new RankEntry { UserId = r.Int("UserId"), Column = r.Str("RankColumn"), Version = r.Int("Version"), Value = r.Int("RankValue"), At = DateTime.Now });
            return new { Result = true };
        }

        // RankCycle 0 is all time, 1 this week (from Monday), 2 today, as the board's titles say (RecordPanel:
        // texts 362 and 361); each player counts with the best value in it.
        static object RankList(Req r)
        {
            int cycle = r.Int("RankCycle");
            DateTime since = cycle == 2 ? DateTime.Today : cycle == 1 ? DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7)) : DateTime.MinValue;
            var best = ranks.Where(e => e.Column == r.Str("RankColumn") && e.Version == r.Int("Version") && e.At >= since)
                .GroupBy(e => e.UserId)
                .Select(g => g.OrderByDescending(e => e.Value).ThenBy(e => e.At).First())
                .OrderByDescending(e => e.Value).ThenBy(e => e.At).ToList();
            int size = r.Int("RankSize", 100);
            int mine = best.FindIndex(e => e.UserId == r.Int("UserId")) + 1;
            return new
            {
                List = best.Take(size).Select(e => new { UserName = NameOf(e.UserId), RankValue = e.Value }).ToList(),
                CurrentRank = mine,
                RankRate = mine == 0 ? "" : Percent(mine, best.Count),
            };
        }

        // ---- User ----

        static object UploadUserData(Req r)
        {
            var user = FindUser(r.Int("UserId"));
            if (user == null) return No("unknown user");
            if (r.Str("UserData") == null) return No("no user data");
            user.UserData = r.Str("UserData");
            return new Dictionary<string, object>(); // UploadUserDataResponse declares no member
        }

        // ---- Custom maps ----

        static object MapItem(Map m, bool withStatus, bool withAuthor)
        {
            var item = new Dictionary<string, object>
            {
                ["Id"] = m.Id, ["Title"] = m.Title, ["Description"] = m.Description ?? "", ["Length"] = m.Length ?? "",
            };
            if (withStatus) item["Status"] = m.Status;
            item["DownCount"] = m.DownCount;
            if (withAuthor) item["Author"] = NameOf(m.Owner);
            item["CreateTime"] = m.CreateTime.ToString("yyyy-MM-dd HH:mm");
            return item;
        }

        static object MapUpload(Req r)
        {
            if (FindUser(r.Int("UserId")) == null) return No("unknown user");
            if (r.Str("Title") == null) return No("the map needs a title");
            maps.Add(new Map
            {
                Id = maps.Count + 1, Owner = r.Int("UserId"), Title = r.Str("Title"), Description = r.Str("Description"),
                Length = r.Str("Length"), MapData = r.Str("MapData"), Status = MapPublic, CreateTime = DateTime.Now,
            });
            return new { Result = true };
        }

        static object MapList(Req r)
        {
            return new { List = maps.Where(m => m.Owner == r.Int("UserId")).Select(m => MapItem(m, true, false)).ToList() };
        }

        static object MapUpdate(Req r)
        {
            var map = maps.FirstOrDefault(m => m.Id == r.Int("Id"));
            if (map == null) return No("no such map");
            int status = r.Int("Status", -1);
            if (status != MapPrivate && status != MapPublic) return No("unknown status");
            if (r.Str("Title") != null) map.Title = r.Str("Title");
            if (r.Str("Description") != null) map.Description = r.Str("Description");
            map.Status = status;
            return new { Result = true };
        }

        // The map with the floor IDs that CustomMap/Upload stored (a downloaded row's use button, WebMapPreset.UseMap).
        static object MapInfo(Req r)
        {
            var map = maps.FirstOrDefault(m => m.Id == r.Int("Id"));
            if (map == null) return No("no such map");
            return new { Result = true, MapData = map.MapData ?? "[]" };
        }

        static object MapShopList(Req r)
        {
            string title = r.Str("Title");
            var found = maps.Where(m => m.Status == MapPublic && (title == null || m.Title.IndexOf(title, StringComparison.OrdinalIgnoreCase) >= 0))
                .OrderByDescending(m => m.Id).ToList();
            bool next;
            var page = Page(found, r.Int("PageSize"), r.Int("PageNumber"), out next);
            var list = page.Select(m => MapItem(m, false, true)).ToList();
            if (found.Count == 0)
                return new { Result = false, ErrorMsg = "no map found", List = list, IsHaveNextPage = false };
            return new { Result = true, List = list, IsHaveNextPage = next };
        }

        // A public map goes into the user's downloads once, and its DownCount goes up.
        static object MapDownload(Req r)
        {
            var user = FindUser(r.Int("UserId"));
            if (user == null) return No("unknown user");
            var map = maps.FirstOrDefault(m => m.Id == r.Int("Id") && m.Status == MapPublic);
            if (map == null) return No("no such map");
            if (downloads.Any(d => d.UserId == user.Id && d.MapId == map.Id)) return No("you have this map already");
            downloads.Add(new Download { Id = downloads.Count + 1, UserId = user.Id, MapId = map.Id });
            map.DownCount++;
            return new { Result = true };
        }

        static object MapDownloadList(Req r)
        {
            var list = new List<object>();
            foreach (var d in downloads.Where(d => d.UserId == r.Int("UserId")))
            {
                var map = maps.FirstOrDefault(m => m.Id == d.MapId);
                if (map == null) continue;
                var item = (Dictionary<string, object>)MapItem(map, true, true);
                item["Id"] = d.Id;
                item["MapId"] = map.Id;
                list.Add(item);
            }
            return new { List = list };
        }

        // ---- Gift codes ----

        static string NewCode()
        {
            const string letters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            string code;
            do code = new string(Enumerable.Range(0, 8).Select(i => letters[random.Next(letters.Length)]).ToArray());
            while (codes.ContainsKey(code));
            return code;
        }

        // AwardCategory 0 is diamonds, 1 green leaves (GeneratePanel.cs, RewardPanel.cs).
        static object PromoGenerate(Req r)
        {
            if (FindUser(r.Int("UserId")) == null) return No("unknown user");
            int category = r.Int("AwardCategory", -1), count = r.Int("AwardCount");
            if (category != 0 && category != 1) return No("unknown award category");
            if (count <= 0) return No("the award count must be positive");
            string code = NewCode();
            codes[code] = new Code { Category = category, Count = count };
            return new { Result = true, PromotionCode = EncryptUtils.symmetry_Encode(code, PromoKey) };
        }

        static object PromoAdd(Req r)
        {
            string code = r.Str("PromotionCode")?.Trim().ToUpperInvariant();
            int category = r.Int("PromotionType", -1), count = r.Int("AwardCount");
            if (string.IsNullOrEmpty(code)) return No("no code");
            if (codes.ContainsKey(code)) return No("the code exists already");
            if (category != 0 && category != 1) return No("unknown award category");
            if (count <= 0) return No("the award count must be positive");
            codes[code] = new Code { Category = category, Count = count };
            return new { Result = true };
        }

        // The player types the decoded code shown by GeneratePanel (or an added one); each pays once.
        static object PromoReceive(Req r)
        {
            string key = r.Str("PromotionCode")?.Trim().ToUpperInvariant() ?? "";
            Code code;
            if (!codes.TryGetValue(key, out code)) return No("no such code");
            if (code.Used) return No("the code has been used");
            code.Used = true;
            code.UsedBy = r.Int("UserId");
            return new { Result = true, AwardCategory = code.Category, AwardCount = code.Count };
        }

        // ---- Challenges ----

        static Challenge FindChallenge(int id) { return challenges.FirstOrDefault(c => c.Id == id); }

        // Why a user may not join, or null: the creator must have played, and the challenge must be
        // running, not full, someone else's and not joined yet.
        static string JoinRefusal(Challenge c, int userId)
        {
            if (c.CreatorScore == null) return "the creator has not played yet";
            if (c.Expired) return "the challenge has expired";
            if (c.Battles.Count >= c.Count) return "the challenge is full";
            if (c.Creator == userId) return "this is your own challenge";
            if (c.Battles.Any(b => b.UserId == userId)) return "you have joined already";
            return null;
        }

        static object ChallengeCreate(Req r)
        {
            if (FindUser(r.Int("UserId")) == null) return No("unknown user");
            int count = r.Int("ChallengeCount"), stake = r.Int("SingleStake"), days = r.Int("TimeLimit");
            if (count < 1) return No("at least one player");
            if (stake < 100) return No("at least 100 leaves");
            if (days < 1) return No("no time limit");
            var c = new Challenge
            {
                Id = challenges.Count + 1, Creator = r.Int("UserId"), Count = count, Stake = stake, Password = r.Str("Password") ?? "",
                Opponent = r.Int("Opponent"), BestScore = r.Int("BestScore"), OverAt = DateTime.Now.AddDays(days),
            };
            challenges.Add(c);
            return new { Result = true, Id = c.Id };
        }

        static object ChallengeList(Req r)
        {
            int userId = r.Int("UserId"), score = r.Int("Score");
            int? only = r.OptInt("ChallengeId");
            // Opponent 1: the player's best score differs from the creator's by less than 15%.
            var open = challenges.Where(c => JoinRefusal(c, userId) == null && (only == null || c.Id == only)
                && (c.Opponent == 0 || score == c.BestScore || Math.Abs(score - c.BestScore) * 100 < 15 * c.BestScore)).ToList();
            bool next;
            var page = Page(open, r.Int("PageSize"), r.Int("PageNumber"), out next);
            return new
            {
                Result = true,
                List = page.Select(c => new { Id = c.Id, Name = NameOf(c.Creator), BestScore = c.BestScore, SingleStake = c.Stake, Password = c.Password }).ToList(),
                IsHaveNextPage = next,
            };
        }

        static object ChallengeJoin(Req r)
        {
            int userId = r.Int("UserId");
            if (FindUser(userId) == null) return No("unknown user");
            var c = FindChallenge(r.Int("ChallengeId"));
            if (c == null) return No("no such challenge");
            string refusal = JoinRefusal(c, userId);
            if (refusal != null) return No(refusal);
            c.Battles.Add(new Battle { UserId = userId });
            return new { Result = true };
        }

        // The creator's first score, or a joined player's first score, is kept. With nothing left to
        // record the answer is still true, because the client clears its ChallengeID only then.
        static object ChallengeUploadScore(Req r)
        {
            int userId = r.Int("UserId");
            var c = FindChallenge(r.Int("ChallengeId"));
            if (c != null && c.Creator == userId && c.CreatorScore == null && !c.CreatorSettled)
                c.CreatorScore = r.Int("Score");
            var battle = c == null || c.CreatorSettled ? null : c.Battles.FirstOrDefault(b => b.UserId == userId && b.Score == null);
            if (battle != null) battle.Score = r.Int("Score");
            return new { Result = true };
        }

        static object MyJoinList(Req r)
        {
            int userId = r.Int("UserId");
            var mine = challenges.Where(c => c.Battles.Any(b => b.UserId == userId)).ToList();
            var battles = mine.Select(c => c.Battles.First(b => b.UserId == userId)).ToList();
            int scored = battles.Count(b => b.Score != null);
            int won = mine.Count(c => c.Battles.Any(b => b.UserId == userId && b.Score > c.CreatorScore));
            bool next;
            var page = Page(mine.Where(c => !c.Battles.First(b => b.UserId == userId).Settled).ToList(), r.Int("PageSize"), r.Int("PageNumber"), out next);
            return new
            {
                Result = true,
                List = page.Select(c => new { Id = c.Id, Name = NameOf(c.Creator), Score = c.BestScore, SingleStake = c.Stake }).ToList(),
                TotalJoinCount = mine.Count,
                VictoryRate = Percent(won, scored),
            };
        }

        static object MyJoinData(Req r)
        {
            int userId = r.Int("UserId");
            var c = FindChallenge(r.Int("ChallengeId"));
            var battle = c?.Battles.FirstOrDefault(b => b.UserId == userId);
            if (battle == null) return No("you have not joined this challenge");
            if (battle.Score == null) return No("you have not played this challenge yet");
            bool win = battle.Score > c.CreatorScore;
            return new
            {
                Result = true, Id = c.Id, BattleResult = win ? 1 : 0, SettleCount = win ? c.Stake : -c.Stake,
                CreaterScore = c.CreatorScore ?? 0, ChallengerScore = battle.Score.Value,
            };
        }

        static object MyCreateList(Req r)
        {
            int userId = r.Int("UserId");
            var mine = challenges.Where(c => c.Creator == userId).ToList();
            bool next;
            var page = Page(mine.Where(c => !c.CreatorSettled).ToList(), r.Int("PageSize"), r.Int("PageNumber"), out next);
            return new
            {
                Result = true,
                List = page.Select(c => new
                {
                    Id = c.Id, Score = c.CreatorScore ?? 0, Password = c.Password, Opponent = c.Opponent, Status = c.Status,
                    SingleStake = c.Stake, ChallengeCount = c.Count, VictoryCount = c.Wins, FailCount = c.Losses,
                    RemainCount = c.Count - c.Scored, OverTime = c.OverAt.ToString("yyyy-MM-dd HH:mm"),
                }).ToList(),
                TotalJoinCount = mine.Sum(c => c.Battles.Count),
                VictoryRate = Percent(mine.Sum(c => c.Wins), mine.Sum(c => c.Scored)),
            };
        }

        static object MyCreateData(Req r)
        {
            var c = FindChallenge(r.Int("ChallengeId"));
            if (c == null || c.Creator != r.Int("UserId")) return No("this is not your challenge");
            return new
            {
                Result = true, Id = c.Id, CreaterScore = c.CreatorScore ?? 0, SettleCount = (c.Wins - c.Losses) * c.Stake,
                List = c.Battles.Where(b => b.Score != null).Select(b => new { Name = NameOf(b.UserId), Score = b.Score.Value }).ToList(),
            };
        }

        // Each side is paid once. The client locked Count*Stake leaves for the creator and Stake for
        // each player: the creator gets Stake*Count + SettleCount (won slots pay double, lost ones
        // nothing, unplayed ones come back), a player Stake + SettleCount (2*Stake or 0).
        static object Settle(Req r)
        {
            int userId = r.Int("UserId");
            var c = FindChallenge(r.Int("ChallengeId"));
            if (c == null) return No("no such challenge");
            if (c.Creator == userId)
            {
                if (c.CreatorSettled) return No("the challenge has been settled");
                if (c.Status == 0) return No("the challenge is still running");
                // A player who joined and never played by the end has lost with 0, as the client reports an unfinished run.
                foreach (var b in c.Battles.Where(b => b.Score == null)) b.Score = 0;
                c.CreatorSettled = true;
                return new { Result = true, SingleStake = c.Stake, SettleCount = (c.Wins - c.Losses) * c.Stake, ChallengeCount = c.Count };
            }
            var battle = c.Battles.FirstOrDefault(b => b.UserId == userId);
            if (battle == null) return No("you have not joined this challenge");
            if (battle.Settled) return No("the challenge has been settled");
            if (battle.Score == null) return No("you have not played this challenge yet");
            battle.Settled = true;
            return new { Result = true, SingleStake = c.Stake, SettleCount = battle.Score > c.CreatorScore ? c.Stake : -c.Stake, ChallengeCount = 0 };
        }
    }
}
