// Stand-in for the game's server: NetManager2's http://game-api.example/projectb/<name> routes, state in memory for the run.
using System.Text.Json;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
var app = builder.Build();
var cfg = app.Configuration;
var srv = new Server(cfg.GetValue("version-code", 49), cfg["link"] ?? "https://play.google.com/store/apps",
    cfg["purchase-code"] ?? "GPA.", cfg["notice"]);

// Proxied requests arrive in absolute-form: only the game's host (or a direct local call) is served.
app.Use(async (c, next) =>
{
    if (c.Request.Host.Host is "game-api.example" or "127.0.0.1" or "localhost" or "[::1]") await next();
    else c.Response.StatusCode = 404;
});
app.MapPost("/projectb/{name}", async (HttpContext c, string name) =>
{
    var form = c.Request.HasFormContentType ? await c.Request.ReadFormAsync() : FormCollection.Empty;
    try
    {
        string json;
        lock (srv)
        {
            srv.clock = c.Request.GetTypedHeaders().Date?.LocalDateTime ?? DateTime.Now;
            json = JsonSerializer.Serialize(srv.Handle(name, form));
        }
        return Results.Text(json, "application/json");
    }
    catch (Refuse r) { return Results.Text(r.Message, statusCode: r.Status); }
    catch (Exception e) when (e is JsonException or InvalidOperationException or FormatException or InvalidCastException)
    { return Results.Text("bad request: " + e.Message, statusCode: 400); }
});
app.Run();

class Refuse(int status, string msg) : Exception(msg) { public int Status = status; }

class User
{
    public string Id, Name = "", Save = "", ActionCode = "";
    public int Ban = 0; // no route sets it: the game reports nothing that bans
    public int Stage, BestStage, Rebirth, Point, LastWin, Wins, Losses;
    public double PlayTime;
    public long RankPoint, BestTime;
    public bool Ranked, BestRanked, InPvp;
    public int[] Heroes = new int[5];
    public int Leader, LeaderLevel = 1, LeaderBuff = 1;
    public string Heros = "", Star = "", Rating = "", Skill = "";
    public List<string> Purchases = new();
}

class Server(int versionCode, string link, string purchaseCode, string notice)
{
    readonly Dictionary<string, User> users = new();

    public object Handle(string name, IFormCollection f)
    {
        switch (name)
        {
            case "GetVersion":
                var market = Field(f, "market");
                return new { market, versionCode = versionCode.ToString(), version = versionCode.ToString(), link, purchase_code = purchaseCode };
            case "CreateUser":
                var mode = Field(f, "create_mode");
                var id = mode == "guest" ? Guid.NewGuid().ToString("N")
                    : mode == "google" && Field(f, "create_id") != "" ? Field(f, "create_id") : throw new Refuse(400, "bad create_mode/create_id");
                if (!users.ContainsKey(id)) users[id] = new User { Id = id };
                return new { loginId = id };
            case "CreateOrFindEmailId_Google":
                var token = Field(f, "access_token");
                if (token == "") throw new Refuse(400, "no access_token");
                if (!users.ContainsKey(token)) users[token] = new User { Id = token };
                return new { access_token = token, expires_in = 3600, id_token = token };
            case "ServerLogin":
                var u = Get(Field(f, "game_id"));
                u.ActionCode = Guid.NewGuid().ToString("N");
                return new { noticeList = Notices(), user_ban = u.Ban, serverTime = Now(), userName = u.Name, savedData = u.Save, actionCode = u.ActionCode };
            case "Notice":
                return new { noticeList = Notices(), serverTime = Now() };
            case "SetUserName":
                u = Get(Field(f, "game_id"));
                var userName = Field(f, "user_name").Trim();
                if (userName == "") throw new Refuse(400, "empty user_name");
                if (users.Values.Any(x => x != u && x.Name.Equals(userName, StringComparison.OrdinalIgnoreCase)))
                    throw new Refuse(409, "user name taken");
                u.Name = userName;
                return new { userName };
            case "GuestToGoogle":
                u = Get(Field(f, "guest_id"));
                var google = Field(f, "google_id");
                if (google == "") throw new Refuse(400, "no google_id");
                if (users.ContainsKey(google) && google != u.Id) throw new Refuse(409, "google id already in use");
                users.Remove(u.Id);
                u.Id = google;
                users[google] = u;
                return new { };
        }
        if (!JsonRoutes.Contains(name)) throw new Refuse(404, "no such route");
        var r = Req(f);
        switch (name)
        {
            case "SaveGame2":
                var u = Get(S(r, "gameId"));
                var ban = Ban(u, S(r, "actionCode"));
                if ((int)ban["user_ban"] == 0 && (int)ban["anotherDeviceOn"] == 0)
                {
                    u.Save = S(r, "savedData");
                    u.PlayTime = N(r, "totalPlayTime");
                }
                return ban;
            case "BanInfo2":
                return Ban(Get(S(r, "gameId")), S(r, "actionCode"));
            case "PurchaseInfo":
                u = Get(S(r, "gameId"));
                u.Purchases.Add($"{S(r, "market")} {S(r, "productId")} {N(r, "cost")} {S(r, "orderInfo")}");
                return new { };
            case "RankingBestUpdate2":
                u = Get(S(r, "gameId"));
                TakeBest(u, r);
                return Ban(u, S(r, "actionCode"));
            case "RankingPoint2":
            case "Ranking2":
                u = Get(S(r, "gameId"));
                TakeBest(u, r);
                u.Ranked = true;
                u.Stage = (int)N(r, "stage");
                u.Rebirth = (int)N(r, "rebirthCount");
                u.RankPoint = (long)N(r, "rankPoint");
                if (name == "RankingPoint2") return Ban(u, S(r, "actionCode"));
                var list = Ranks(users.Values.Where(x => x.Ranked).OrderByDescending(x => x.RankPoint).ThenBy(x => x.BestTime), u,
                    (x, rank) => new { id = x.Id, rank, userName = x.Name, hero_1 = x.Heroes[0], hero_2 = x.Heroes[1], hero_3 = x.Heroes[2],
                        hero_4 = x.Heroes[3], hero_5 = x.Heroes[4], rankPoint = x.RankPoint, rebirthCount = x.Rebirth, stage = x.Stage });
                return Ban(u, S(r, "actionCode"), new { listRanking = list });
            case "RankingBest2":
                u = Get(S(r, "gameId"));
                return new { listRankingBest = Ranks(users.Values.Where(x => x.BestRanked).OrderByDescending(x => x.BestStage).ThenBy(x => x.BestTime), u,
                    (x, rank) => new { id = x.Id, rank, userName = x.Name, hero_1 = x.Heroes[0], hero_2 = x.Heroes[1], hero_3 = x.Heroes[2],
                        hero_4 = x.Heroes[3], hero_5 = x.Heroes[4], bestStage = x.BestStage }) };
            case "RankingPvp":
                u = Get(S(r, "id"));
                return new { listRanking = Ranks(users.Values.Where(x => x.InPvp).OrderByDescending(x => x.Point), u,
                    (x, rank) => new { id = x.Id, rank, userName = x.Name, point = x.Point, hero = x.Heros, star = x.Star, rating = x.Rating }) };
            case "PvpMatching":
                u = Get(S(r, "id"));
                (u.Leader, u.LeaderLevel, u.LeaderBuff) = ((int)N(r, "leader"), (int)N(r, "leader_level"), (int)N(r, "leader_buff"));
                (u.Heros, u.Star, u.Rating, u.Skill) = (S(r, "heros"), S(r, "star"), S(r, "rating"), S(r, "skill"));
                if (!u.InPvp) { u.InPvp = true; u.Point = (int)N(r, "startPoint"); }
                var e = users.Values.Where(x => x != u && x.Save != "" && (x.Heros != "" || x.Heroes.Any(h => h != 0)))
                    .OrderBy(x => Math.Abs(x.Point - u.Point)).ThenBy(x => x.Heros == "").FirstOrDefault() ?? u;
                var heros = e.Heros != "" ? e.Heros : string.Join(";", e.Heroes.Where(h => h != 0));
                string Ones() => string.Join(";", heros.Split(';').Select(_ => "1"));
                return Ban(u, u.ActionCode, new { id = e.Id, nickName = e.Name, leader = e.Leader, leader_level = e.LeaderLevel, leader_buff = e.LeaderBuff,
                    heros, star = e.Heros != "" ? e.Star : Ones(), rating = e.Heros != "" ? e.Rating : Ones(), skill = e.Heros != "" ? e.Skill : Ones(),
                    enemyPoint = e.Point, myPoint = u.Point, myLastWin = u.LastWin, enemyLastWin = e.LastWin });
            case "PvpResult":
                u = Get(S(r, "id"));
                string win = S(r, "winnerId"), lose = S(r, "loserId");
                if (u.Id != win && u.Id != lose) throw new Refuse(400, "id is neither winner nor loser");
                if (win == lose) return new { };
                users.TryGetValue(win, out var w);
                users.TryGetValue(lose, out var l);
                if (w != null)
                {
                    int diff = (l?.Point ?? 0) - w.Point;
                    w.Point += w == u ? (diff <= 0 ? 1 : diff / 3 + 1) : (w.LastWin == 1 ? 2 : 1);
                    w.LastWin = 1; w.Wins++;
                }
                if (l != null) { l.Point -= 1; l.LastWin = 0; l.Losses++; }
                return new { };
            case "GmSaveGame":
                u = users.Values.FirstOrDefault(x => x.Name != "" && x.Name.Equals(S(r, "userName"), StringComparison.OrdinalIgnoreCase)) ?? throw new Refuse(400, "unknown userName");
                (u.Save, u.PlayTime) = (S(r, "saveData"), N(r, "totalPlayTime"));
                return new { };
            case "GmTestPlay":
                u = Get(S(r, "gameId"));
                var t = users.Values.FirstOrDefault(x => x.Name != "" && x.Name.Equals(S(r, "targetUserName"), StringComparison.OrdinalIgnoreCase)) ?? throw new Refuse(400, "unknown targetUserName");
                (u.Save, u.PlayTime) = (t.Save, t.PlayTime);
                return new { };
        }
        throw new Refuse(404, "no such route");
    }

    static readonly string[] JsonRoutes = "SaveGame2 BanInfo2 PurchaseInfo RankingBestUpdate2 RankingPoint2 Ranking2 RankingBest2 RankingPvp PvpMatching PvpResult GmSaveGame GmTestPlay".Split(' ');

    User Get(string id) => users.TryGetValue(id, out var u) ? u : throw new Refuse(400, "unknown user");

    JsonObject Ban(User u, string actionCode, object more = null)
    {
        var o = more == null ? new JsonObject() : JsonSerializer.SerializeToNode(more).AsObject();
        o["user_ban"] = u.Ban;
        o["anotherDeviceOn"] = actionCode == u.ActionCode ? 0 : 1;
        o["versionCode"] = versionCode;
        return o;
    }

    static void TakeBest(User u, JsonObject r)
    {
        u.BestRanked = true;
        u.BestStage = (int)N(r, "bestStage");
        u.BestTime = (long)N(r, "bestStagePlayTime");
        for (int i = 0; i < 5; i++) u.Heroes[i] = (int)N(r, "hero_" + (i + 1));
    }

    // Six rows as UiRanking shows them: ranks 1-3, then the asker's neighbours (ranks 4-6 while the asker is in the top 4).
    static object[] Ranks(IOrderedEnumerable<User> sorted, User me, Func<User, int, object> row)
    {
        var all = sorted.ThenBy(x => x.Id, StringComparer.Ordinal).ToList();
        int mine = all.IndexOf(me), from = mine > 3 ? mine - 1 : 3;
        return new[] { 0, 1, 2, from, from + 1, from + 2 }
            .Select(i => i < all.Count ? row(all[i], i + 1) : new { id = "", rank = 0, userName = "" }).ToArray();
    }

    // The --notice text, once for each language the game shows (UiNotice skips the other).
    object[] Notices() => notice == null ? [] : new[] { "KR", "EN" }.Select((language, i) => (object)new { index = i + 1, desc = notice, image = "", language, link = "", type = 0 }).ToArray();

    // The time it tells follows the phone's clock (its request's Date: the wall clock plus the lead that the game's frames,
    // faster than the wall clock, have kept on it), as the game's world runs on its frames; without a Date, the wall clock.
    public DateTime clock;
    string Now() => clock.ToString("yyyy-MM-dd HH:mm:ss");

    static string Field(IFormCollection f, string k) => f.TryGetValue(k, out var v) ? v.ToString() : throw new Refuse(400, "missing field " + k);

    static JsonObject Req(IFormCollection f) => JsonNode.Parse(Field(f, "request_json")) as JsonObject ?? throw new Refuse(400, "bad request_json");

    static string S(JsonObject o, string k) => o[k] is JsonValue v ? v.GetValue<string>() : throw new Refuse(400, "missing " + k);

    static double N(JsonObject o, string k) => o[k] is JsonValue v ? v.GetValue<double>() : throw new Refuse(400, "missing " + k);
}
