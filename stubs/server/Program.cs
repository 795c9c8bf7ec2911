// Stand-in of the game's server: an ASP.NET Core app answering /<host>/Home/<path>?query for every game host.
using System.Globalization;
using System.Text.Json;

static class Program
{
    public static void Main(string[] args) => GameServer.Create(args).Run();
}

public static class GameServer
{
    // settings: --urls (default http://127.0.0.1:5080), GameVersion (default "1.0"), GamesFile, RetailersFile
    public static WebApplication Create(string[] args)
    {
        var b = WebApplication.CreateBuilder(args);
        if (string.IsNullOrEmpty(b.Configuration["urls"])) b.WebHost.UseUrls("http://127.0.0.1:5080");
        b.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        string dir = Path.GetDirectoryName(typeof(GameServer).Assembly.Location);
        var state = new ServerState(
            b.Configuration["GamesFile"] ?? Path.Combine(dir, "games.json"),
            b.Configuration["RetailersFile"] ?? Path.Combine(dir, "retailers.json"),
            b.Configuration["GameVersion"] ?? "1.0");
        b.Services.AddSingleton(state);
        var app = b.Build();
        app.Use(async (ctx, next) =>   // failures still answer a JSON object (the scripts parse before checking the error)
        {
            try { await next(); }
            catch (Exception e) when (!ctx.Response.HasStarted)
            {
                ctx.Response.StatusCode = 500;
                await ctx.Response.WriteAsJsonAsync(new { Message = e.Message });
            }
        });
        app.MapFallback(() => Results.Json(new { Message = "unknown path" }, Api.Opts, statusCode: 404));

        app.MapGet("/_clock/advance", (HttpRequest req, ServerState s) =>
        {
            if (!double.TryParse(req.Query["seconds"], NumberStyles.Float, CultureInfo.InvariantCulture, out double sec) || sec < 0)
                return Results.Json(new { Message = "seconds must be a number >= 0" }, Api.Opts, statusCode: 400);
            lock (s.Lock) { s.Advance(sec); return Results.Json(new { ServerTime = Api.Iso(s.Now) }, Api.Opts); }
        });
        app.Map("/{host}/Home/{**path}", async (HttpContext ctx, string host, string path, ServerState s) =>
        {
            var form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : null;
            string Arg(string name) =>
                form != null && form.TryGetValue(name, out var f) ? f.ToString()
                : ctx.Request.Query.TryGetValue(name, out var q) ? q.ToString() : null;
            lock (s.Lock) return new Api(s, host, Arg, ctx.Request.Query).Handle((path ?? "").Trim('/'));
        });
        return app;
    }
}

class Api
{
    public static readonly JsonSerializerOptions Opts = new() { PropertyNamingPolicy = null };
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    public static string Iso(DateTime t) => t.ToString("yyyy-MM-ddTHH:mm:ss", Inv);
    static string Hm(DateTime t) => t.ToString("hh:mm tt", Inv);
    static string Money(decimal d) => d.ToString("0.##", Inv);
    static IResult J(object o, int status = 200) => Results.Json(o, Opts, statusCode: status);

    readonly ServerState s;
    readonly string host;
    readonly Func<string, string> arg;
    readonly IQueryCollection query;
    readonly DateTime now;

    public Api(ServerState s, string host, Func<string, string> arg, IQueryCollection query)
    {
        this.s = s; this.host = host; this.arg = arg; this.query = query; now = s.Now;
    }

    public IResult Handle(string path) => path.ToLowerInvariant() switch
    {
        "loginclient" => Login(),
        "fun_change_password" => ChangePassword(),
        "getsp_get_point_balance" => Balance(),
        "fun_sp_last5result" => Last5(),
        "fun_sp_lastresult" => LastResult(),
        "getlast5records" => FunTargetLast(),
        "saveticket_generatenew2" => NewTicket(),
        "saveticket_advance10" => SaveAdvance(),
        "saveticket" => SaveFunTarget(),
        "gettakepoints" => TakePoints(),
        "fun_delete_last_ticket" => DeleteLast(),
        "get_ticketdetails" => TicketDetails(),
        "get_claimdetails" => ClaimDetails(),
        "getticketdetials" => TicketPoints(),
        "fun_get_sp_cashsummary_fromto" => Report(false),
        "fun_get_sp_summarized_ledger" => Report(true),
        "fun_get_sp_searchresult_datewise" => DateWise(),
        "logoutapp" => Logout(),
        _ => J(new { Message = "unknown path " + path }, 404),
    };

    static decimal? Num(string v)
    {
        if (decimal.TryParse(v, NumberStyles.Float, Inv, out var d)) return d;
        if (decimal.TryParse(v, NumberStyles.Float, CultureInfo.CurrentCulture, out d)) return d;
        return null;
    }

    Game G => s.GameOf(host);

    IEnumerable<Draw> Latest(Game g, int n)
    {
        long last = g.LastK(now);
        for (long k = last; k > last - n; k--) yield return g.Get(k);
    }

    decimal UnclaimedOfDraw(Game g, string retailer, long k) =>
        g.Tickets.Where(t => t.RetailerId == retailer && t.DrawK == k).Sum(t => g.Unclaimed(t, now));

    int HasTicketNow(Game g, string retailer) =>
        g.Tickets.Any(t => t.RetailerId == retailer && t.DrawK == g.LastK(now) + 1 && t.DeletedAt == null) ? 1 : 0;

    // ---- account ----

    IResult Login()
    {
        var r = s.Find(arg("username"));
        bool ok = r != null && r.Password == arg("password");
        var mine = ok ? s.TicketsOf(r.Id).ToList() : new List<Ticket>();
        return J(new { LoginClient_Result = new[] { new {
            Status = ok, BALANCE_POINTS = ok ? r.Balance : 0,
            recievedPoints = mine.Sum(t => t.ClaimedAmount),
            sentPoints = mine.Where(t => t.DeletedAt == null).Sum(t => t.Stake),
            parentid = "", Message = ok ? "Login successful" : "Invalid username or password",
            ISACTIVE = ok ? "1" : "0", AgentID = "", version = s.Version,
            CustomerName = ok ? r.Name : "", CustomerID = ok ? r.Id : "" } } });
    }

    IResult ChangePassword()
    {
        var r = s.Find(arg("retailerid"));
        string nw = arg("newpassword");
        string msg = r == null || r.Password != arg("oldpassword") ? "Invalid old password."
            : string.IsNullOrWhiteSpace(nw) ? "Invalid new password." : null;
        if (msg == null) { r.Password = nw; msg = "Password updated."; }
        return J(new { api_result = new[] { new { Column1 = msg } } });
    }

    IResult Balance()
    {
        var r = s.Find(arg("username"));
        return J(new { api_result = new[] { new { BALANCE_POINTS = r?.Balance ?? 0 } } }, r == null ? 404 : 200);
    }

    IResult Logout() =>
        J(new { Logoutapp_Result = new[] { new { Message = s.Find(arg("playerid")) != null ? "Logout" : "Invalid user" } } });

    // ---- draws ----

    IResult Last5()
    {
        var g = G;
        string player = arg("PlayerID");
        long next = g.LastK(now) + 1;
        var draws = Latest(g, g.C.History).ToList();
        string last12 = string.Join(" ", Latest(g, 12).Select(d => d.Result));
        int count = HasTicketNow(g, player);
        // a dictionary: the Wheel reads WINTYPE, Sorat reads wintype (same value)
        return J(new { api_result = draws.Select(d => new Dictionary<string, object> {
            ["ID"] = d.K.ToString(Inv), ["last12records"] = last12, ["RESULT"] = d.Result,
            ["drawtime"] = Iso(d.Time), ["drawtime1"] = Hm(d.Time),
            ["winner"] = UnclaimedOfDraw(g, player, d.K), ["WINAMOUNT"] = UnclaimedOfDraw(g, player, d.K),
            ["WINTYPE"] = d.WinType, ["wintype"] = d.WinType, ["ServerTime"] = Iso(now),
            ["ticketcount"] = count, ["CURRENTTICKETCOUNT"] = count, ["DrawID"] = d.K.ToString(Inv),
            ["CURRENTDRAWID"] = next.ToString(Inv), ["CURRENTDRAWTIME"] = Iso(g.TimeOf(next)) }).ToList() });
    }

    IResult LastResult()   // bare array (the double wheel wraps it itself)
    {
        var g = G;
        long next = g.LastK(now) + 1;
        return J(Latest(g, g.C.History).Select(d => new {
            ID = d.K.ToString(Inv), last12records = "", result = d.Result, drawtime = Iso(d.Time), drawtime1 = Hm(d.Time),
            wintype = d.WinType, rcdt = Iso(d.Time), CURRENTTICKETCOUNT = 0, WINAMOUNT = 0,
            DrawID = d.K.ToString(Inv), CURRENTDRAWID = next.ToString(Inv), CURRENTDRAWTIME = Iso(g.TimeOf(next)) }).ToList());
    }

    IResult FunTargetLast()
    {
        var g = G;
        var r = s.Find(arg("PlayerID"));
        var last = Latest(g, g.C.History).ToList();
        return J(new { getlast5records_Result = new[] { new {
            last12records = string.Join(" ", last.Select(d => d.Result)), lastnumber = last[0].Value,
            balance = r?.Balance ?? 0, winner = UnclaimedOfDraw(g, r?.Id, last[0].K),
            jackpotnumber = Iso(now), ServerDateTime = Iso(now), ticketcount = HasTicketNow(g, r?.Id) } } });
    }

    IResult DateWise()
    {
        var g = G;
        string q = arg("DRAWDATE1") ?? "";
        bool bare = q.Contains('/');
        if (!DateTime.TryParseExact(q, bare ? new[] { "d/M/yyyy" } : new[] { "yyyy-M-d" }, Inv, DateTimeStyles.None, out var day))
            return bare ? J(new object[0]) : J(new { api_result = new object[0] });
        long first = (long)Math.Ceiling((day - Game.Epoch).TotalSeconds / g.C.Round);
        long last = Math.Min(g.LastK(now), (long)Math.Ceiling((day.AddDays(1) - Game.Epoch).TotalSeconds / g.C.Round) - 1);
        var rows = new List<object>();
        for (long k = last; k >= first; k--)
        {
            var d = g.Get(k);
            string res = bare ? d.Result : "RES-" + d.Value.ToString("00", Inv);   // index at chars 4-5
            var row = new Dictionary<string, object> {
                ["result"] = res, ["drawtimeFULL"] = Iso(d.Time), ["drawtime"] = Hm(d.Time), ["STATUS"] = "DECLARED",
                ["NARRATION"] = "RESULT " + d.Result, ["number"] = d.Result,
                ["winningpoints"] = (int)((g.C.Dice ? g.C.DicePayouts.Max() : g.C.Payout) * d.Multiplier) };
            if (!bare) row["wintype"] = d.WinType;
            rows.Add(row);
        }
        return bare ? J(rows) : J(new { api_result = rows });
    }

    // ---- tickets ----

    IResult NewTicket()
    {
        var r = s.Find(arg("username"));
        return J(new { SaveTicket_Generatenew2_result = new[] { new { Ticket_Number = r == null ? "" : s.NewTicketNumber() } } },
            r == null ? 404 : 200);
    }

    IResult SaveAdvance()
    {
        var r = s.Find(arg("retailerid"));
        var names = (arg("number") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
        var qtys = (arg("qty") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(Num).ToList();
        Ticket t = null;
        if (names.Length == qtys.Count && qtys.All(x => x != null))
            t = s.Place(G, r, arg("ticketnumber"), names.Select((n, i) => (n.Trim(), qtys[i].Value)).ToList());
        return J(new { api_result = new[] { new { Status = t != null ? "True" : "False", Balance = r?.Balance ?? 0 } } });
    }

    IResult SaveFunTarget()   // GET ...&points<name>=<qty> per target
    {
        var r = s.Find(arg("memberid"));
        var entries = query.Where(p => p.Key.StartsWith("points", StringComparison.OrdinalIgnoreCase))
            .Select(p => (Name: p.Key.Substring(6), Qty: Num(p.Value.ToString()))).ToList();
        Ticket t = null;
        if (r != null && entries.All(e => e.Qty != null))
            t = s.Place(G, r, s.NewTicketNumber(), entries.Select(e => (e.Name, e.Qty.Value)).ToList());
        return J(new { SaveTicket_Result = new[] { new { BALANCE_POINTS = r?.Balance ?? 0, Status = t != null ? "True" : "False",
            TicketNumber = t?.Number ?? "" } } });
    }

    IResult TakePoints()   // credits every unclaimed win of past draws (the amount sent is ignored)
    {
        string id = arg("PlayerID");
        var r = s.Find(id);
        decimal sum = 0;
        if (r != null)
            foreach (var t in s.GamesSeenBy(host).SelectMany(g => g.Tickets).Where(t => t.RetailerId == id).ToList())
                sum += s.Claim(t);
        return J(new { gettakepoints_Result = new[] { new { Result = sum > 0, PlayerID = id ?? "", WINAMOUNT = sum } } });
    }

    IResult DeleteLast()   // drawid carries the ticket number
    {
        var r = s.Find(arg("retailerid"));
        string number = arg("drawid");
        var last = r == null ? null : s.GamesSeenBy(host).SelectMany(g => g.Tickets)
            .Where(t => t.RetailerId == r.Id && t.DeletedAt == null && t.DrawK == t.Game.LastK(now) + 1)
            .OrderBy(t => t.PlacedAt).LastOrDefault();
        if (last == null || (!string.IsNullOrEmpty(number) && number.Trim() != last.Number))
            return J(new { api_result = new[] { new { Message = "No ticket to delete", Balance = r?.Balance ?? 0 } } }, 409);
        last.DeletedAt = now;
        r.Balance += last.Stake;
        return J(new { api_result = new[] { new { Message = "Ticket deleted", Balance = r.Balance } } });
    }

    IResult TicketDetails()
    {
        var t = s.FindTicket(host, arg("TICKETNUMBER"));
        string user = arg("username");
        decimal amount = 0;
        string wintype = "", narration;
        if (t == null) narration = "INVALID TICKET";
        else if (t.RetailerId != user) narration = "INVALID COUNTER";
        else if (t.DeletedAt != null) narration = "DELETED";
        else if (!t.Game.Declared(t, now)) narration = "RESULT NOT DECLARED";
        else
        {
            var d = t.Game.Get(t.DrawK);
            wintype = d.WinType;
            amount = t.Game.Win(t, now);
            narration = t.ClaimedAt != null ? $"ALREADY CLAIMED,{Money(t.ClaimedAmount)} ON {Iso(t.ClaimedAt.Value)}"
                : amount > 0 ? "YOU WIN," + d.Value.ToString(Inv) : "YOU LOSE";
        }
        return J(new { Get_TICKETDETAILS_Result = new[] { new {
            WINAMOUNT = amount, STATUS = narration.Split(',')[0], NARRATION = narration, WINTYPE = wintype } } });
    }

    IResult ClaimDetails()
    {
        var r = s.Find(arg("username"));
        var t = s.FindTicket(host, arg("TICKETNUMBER"));
        string status;
        if (t == null) status = "INVALID TICKET";
        else if (r == null || t.RetailerId != r.Id) status = "INVALID COUNTER";
        else if (t.DeletedAt != null) status = "DELETED";
        else if (!t.Game.Declared(t, now)) status = "RESULT NOT DECLARED";
        else if (t.ClaimedAt != null) status = "ALREADY CLAIMED";
        else status = s.Claim(t) > 0 ? "CLAIMED" : "NO WIN";
        return J(new { Get_ClaimDetails_Result = new[] { new { Status = status, BALANCE_POINTS = r?.Balance ?? 0 } } });
    }

    IResult TicketPoints()   // point0..point36 per number, point37 = "00"
    {
        var t = s.FindTicket(host, arg("id"));
        if (t == null) return J(new { getticketdetials_Result = new object[0] }, 404);
        var time = t.Game.TimeOf(t.DrawK);
        var row = new Dictionary<string, object> {
            ["drawtime"] = Iso(time), ["drawDate"] = time.ToString("yyyy-MM-dd", Inv),
            ["retailerId"] = float.TryParse(t.RetailerId, NumberStyles.Float, Inv, out float rid) ? rid : 0f,
            ["ticketNumber"] = t.Number, ["totalQuantity"] = Money(t.Stake), ["points"] = Money(t.Stake),
            ["num"] = string.Join(",", t.Entries.Select(e => e.Name)), ["TIMESLOT"] = Hm(time) + "," };
        for (int i = 0; i <= 37; i++)
        {
            decimal q = t.Entries.Where(e => i == 37 ? e.Name == "00"
                : e.Name != "00" && int.TryParse(e.Name, NumberStyles.Integer, Inv, out int n) && n == i).Sum(e => e.Qty);
            row["point" + i] = Money(q);
        }
        return J(new { getticketdetials_Result = new[] { row } });
    }

    // ---- reports: one row per day of the range that has tickets, from this host's game(s) ----

    static DateTime? Day(string d, string m, string y)
    {
        if (!int.TryParse(d, out int dd) || !int.TryParse(y, out int yy)) return null;
        if (!int.TryParse(m, out int mm))
        {
            if (DateTime.TryParseExact(m, new[] { "MMM", "MMMM" }, Inv, DateTimeStyles.None, out var md)) mm = md.Month;
            else return null;
        }
        try { return new DateTime(yy, mm, dd); } catch (ArgumentOutOfRangeException) { return null; }
    }

    IResult Report(bool ledger)
    {
        string id = arg("RETAILERID");
        var r = s.Find(id);
        var from = Day(arg("d1"), arg("m1"), arg("y1"));
        var to = Day(arg("d2"), arg("m2"), arg("y2"));
        decimal pct = s.Settings.CommissionPercent;
        var rows = new List<Dictionary<string, object>>();
        decimal outstanding = 0;
        if (r != null && from != null && to != null)
        {
            var byDay = s.GamesSeenBy(host).SelectMany(g => g.Tickets)
                .Where(t => t.RetailerId == id && t.DeletedAt == null)
                .GroupBy(t => t.Game.TimeOf(t.DrawK).Date).OrderBy(x => x.Key);
            foreach (var day in byDay)
            {
                if (day.Key > to) break;
                decimal play = day.Sum(t => t.Stake), win = day.Sum(t => t.Game.Win(t, now));
                decimal com = Math.Round(play * pct / 100, 2), net = play - win - com;
                decimal old = outstanding;
                outstanding += net;
                if (day.Key < from) continue;
                string date = day.Key.ToString("yyyy-MM-dd", Inv);
                rows.Add(ledger ? new Dictionary<string, object> {
                    ["rDATE"] = date, ["POINT"] = Money(play), ["Percentage"] = Money(pct), ["WINNING"] = Money(win),
                    ["cOMMISSION"] = Money(com), ["GrossPAY"] = Money(play - win), ["Dateid"] = day.Key.ToString("yyyyMMdd", Inv),
                    ["NetToPayPer"] = Money(play == 0 ? 0 : Math.Round(net * 100 / play, 2)),
                    ["NETTOPAYRetailer"] = Money(win + com), ["NETTOPAY"] = Money(net), ["Purchase"] = Money(play),
                    ["OLDOUTSTANDING"] = Money(old), ["CURRENTOUTSTANDING"] = Money(outstanding), ["CURRENTPAID"] = "0",
                    ["NETOUTSTANDING"] = Money(outstanding) }
                : new Dictionary<string, object> {
                    ["RDATE"] = date, ["OEPNING_BALANCE"] = Money(r.Balance - s.MovesSince(id, day.Key)),
                    ["Points"] = Money(net), ["Play"] = Money(play), ["Winning"] = Money(win), ["COMMISSION"] = Money(com),
                    ["NETAMOUNT"] = Money(net), ["PAYABLEAMOUNT"] = Money(net), ["PURCHASE"] = Money(play) });
            }
        }
        return ledger ? J(new { Fun_GET_SP_summarized_ledger_Result = rows })
                      : J(new { Fun_GET_SP_CASHSUMMARY_FROMTO_Result = rows });
    }
}
