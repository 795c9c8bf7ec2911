// Stand-in of the game's server: its state (retailers, games, draws, tickets) and rules, one instance per app.
using System.Globalization;
using System.Text.Json;

class GameConfig
{
    public string Name { get; set; } = "Default";
    public string[] Hosts { get; set; } = new string[0];
    public int Round { get; set; } = 300;          // seconds between draws
    public int First { get; set; }                 // results First .. First+Count-1
    public int Count { get; set; } = 10;
    public int Digits { get; set; }                // >0: result written zero-padded to this width
    public bool Dice { get; set; }                 // result = sum of two dice; bets 0/1/2 = under 7 / 7 / over 7
    public decimal[] DicePayouts { get; set; } = { 2, 3, 2 };
    public decimal Payout { get; set; } = 9;
    public string[] WinTypes { get; set; }         // one picked per draw ("1X" when none)
    public int History { get; set; } = 9;          // rows of the latest-results answers
}

class Settings
{
    public decimal CommissionPercent { get; set; }
    public string[] AllGamesHosts { get; set; } = new string[0];
    public GameConfig Default { get; set; } = new GameConfig();
    public GameConfig[] Games { get; set; } = new GameConfig[0];
}

class Retailer
{
    public string Id { get; set; }
    public string Password { get; set; }
    public decimal Balance { get; set; }
    public string Name { get; set; }
}

class Draw
{
    public long K;
    public DateTime Time;
    public int Value;          // the drawn number (dice: the sum)
    public string Result;      // as sent (RESULT / result)
    public string WinType;
    public int Multiplier;
}

class Ticket
{
    public string Number, RetailerId;
    public Game Game;
    public long DrawK;
    public DateTime PlacedAt;
    public List<(string Name, decimal Qty)> Entries = new();
    public decimal Stake;
    public DateTime? DeletedAt, ClaimedAt;
    public decimal ClaimedAmount;
}

class Game
{
    public static readonly DateTime Epoch = new DateTime(2000, 1, 1);
    public readonly GameConfig C;
    readonly Dictionary<long, Draw> draws = new();
    public readonly List<Ticket> Tickets = new();
    readonly Random rng;

    public Game(GameConfig c, Random rng) { C = c; this.rng = rng; }

    public DateTime TimeOf(long k) => Epoch.AddSeconds((double)k * C.Round);
    // the latest draw made at this time; the next draw (the current one for bets) is LastK + 1
    public long LastK(DateTime now) => (long)Math.Floor((now - Epoch).TotalSeconds / C.Round);

    // a draw is made (its result drawn) the first time someone looks at it after its time
    public Draw Get(long k)
    {
        if (draws.TryGetValue(k, out var d)) return d;
        int v = C.Dice ? rng.Next(1, 7) + rng.Next(1, 7) : C.First + rng.Next(C.Count);
        string wt = C.WinTypes != null && C.WinTypes.Length > 0 ? C.WinTypes[rng.Next(C.WinTypes.Length)] : "1X";
        d = new Draw
        {
            K = k, Time = TimeOf(k), Value = v, WinType = wt,
            Result = C.Digits > 0 ? v.ToString("D" + C.Digits, CultureInfo.InvariantCulture) : v.ToString(CultureInfo.InvariantCulture),
            Multiplier = int.TryParse(wt.TrimEnd('X', 'x'), out int m) && m > 0 ? m : 1,
        };
        draws[k] = d;
        return d;
    }

    public bool Declared(Ticket t, DateTime now) => TimeOf(t.DrawK) <= now;

    // what the ticket wins on its draw (0 when deleted or the draw is not made yet)
    public decimal Win(Ticket t, DateTime now)
    {
        if (t.DeletedAt != null || !Declared(t, now)) return 0;
        var d = Get(t.DrawK);
        decimal win = 0;
        foreach (var (name, qty) in t.Entries)
        {
            if (!int.TryParse(name, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n)) continue;
            if (C.Dice)
            {
                int range = d.Value < 7 ? 0 : d.Value == 7 ? 1 : 2;
                if (n == range) win += qty * C.DicePayouts[range];
            }
            else if (n == d.Value) win += qty * C.Payout;
        }
        return win * d.Multiplier;
    }

    public decimal Unclaimed(Ticket t, DateTime now) => t.ClaimedAt == null ? Win(t, now) : 0;
}

class ServerState
{
    public readonly object Lock = new();
    public readonly Settings Settings;
    public readonly string Version;
    public readonly Dictionary<string, Retailer> Retailers;
    public readonly List<Game> Games = new();
    readonly Dictionary<string, Game> byHost = new(StringComparer.OrdinalIgnoreCase);
    readonly HashSet<string> issued = new();
    readonly Dictionary<string, Ticket> tickets = new();
    readonly Random rng = new();
    long nextTicket = 1000001;
    TimeSpan offset = TimeSpan.Zero;

    public ServerState(string gamesFile, string retailersFile, string version)
    {
        var opts = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        Settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(gamesFile), opts);
        using (var doc = JsonDocument.Parse(File.ReadAllText(retailersFile)))
            Retailers = doc.RootElement.GetProperty("retailers").Deserialize<List<Retailer>>(opts).ToDictionary(r => r.Id);
        Version = version;
        foreach (var c in Settings.Games)
        {
            var g = new Game(c, rng);
            Games.Add(g);
            foreach (var h in c.Hosts) byHost[h] = g;
        }
    }

    public DateTime Now => DateTime.Now + offset;
    public void Advance(double seconds) => offset += TimeSpan.FromSeconds(seconds);

    // unknown hosts get one default game each
    public Game GameOf(string host)
    {
        if (!byHost.TryGetValue(host, out var g))
        {
            g = new Game(Settings.Default, rng);
            Games.Add(g);
            byHost[host] = g;
        }
        return g;
    }

    public bool SeesAllGames(string host) => Settings.AllGamesHosts.Contains(host, StringComparer.OrdinalIgnoreCase);
    public IEnumerable<Game> GamesSeenBy(string host) => SeesAllGames(host) ? Games : new[] { GameOf(host) };

    public Retailer Find(string id) => id != null && Retailers.TryGetValue(id, out var r) ? r : null;

    public string NewTicketNumber()
    {
        string n = (nextTicket++).ToString(CultureInfo.InvariantCulture);
        issued.Add(n);
        return n;
    }

    // stores a ticket for the game's current draw and debits the stake; null when refused
    public Ticket Place(Game g, Retailer r, string number, List<(string, decimal)> entries)
    {
        decimal stake = entries.Sum(e => e.Item2);
        if (r == null || stake <= 0 || entries.Any(e => e.Item2 < 0) || stake > r.Balance) return null;
        if (number == null || !issued.Contains(number) || tickets.ContainsKey(number)) return null;
        var t = new Ticket
        {
            Number = number, RetailerId = r.Id, Game = g, DrawK = g.LastK(Now) + 1, PlacedAt = Now,
            Entries = entries.Where(e => e.Item2 > 0).ToList(), Stake = stake,
        };
        r.Balance -= stake;
        g.Tickets.Add(t);
        tickets[number] = t;
        return t;
    }

    public Ticket FindTicket(string host, string number)
    {
        if (number == null || !tickets.TryGetValue(number.Trim(), out var t)) return null;
        return SeesAllGames(host) || t.Game == GameOf(host) ? t : null;
    }

    public decimal Claim(Ticket t)
    {
        decimal win = t.Game.Unclaimed(t, Now);
        if (win <= 0) return 0;
        t.ClaimedAt = Now;
        t.ClaimedAmount = win;
        Retailers[t.RetailerId].Balance += win;
        return win;
    }

    public IEnumerable<Ticket> TicketsOf(string retailerId) => Games.SelectMany(g => g.Tickets).Where(t => t.RetailerId == retailerId);

    // balance moves of a retailer after a time: stakes, refunds of deleted tickets, credited wins
    public decimal MovesSince(string retailerId, DateTime from)
    {
        decimal sum = 0;
        foreach (var t in TicketsOf(retailerId))
        {
            if (t.PlacedAt >= from) sum -= t.Stake;
            if (t.DeletedAt >= from) sum += t.Stake;
            if (t.ClaimedAt >= from) sum += t.ClaimedAmount;
        }
        return sum;
    }
}
