// Stand-in for the game's online leaderboard service: a table service on the loopback address
// only. It keeps the rows posted to each table (POST /tables/NAME, a JSON row) and answers a fetch
// (GET /tables/NAME?$filter=..&$orderby=..&$top=..) from its own rows, in the layout that
// InGameHandler.ReceiveData reads: one column a key, each value in its own brackets, a ',' in a
// name sent as ';', every other value right-aligned in 20 characters:
//   {"playerName":[[A],[B]],"playerScore":[[                   9],[                   5]],...}
// ReceiveData cuts each column at fixed offsets, up to 19 characters into the next column's
// values; a first value that wide leaves no "],[" in that part of the cut, so past a short list's
// last row each cut only shifts by one character, where SocialGaming.ReplaceLeaderboardData ends
// the list. An empty table's columns are [] and read as no row.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace StandIn
{
    /// <summary>
    /// Serves an in-memory table store over HTTP on the loopback address. A background thread takes
    /// each request from an HttpListener, Answer routes it, and Serve writes the JSON body with its
    /// status, turning a FormatException or JsonException into a 400. A POST to /tables/NAME parses
    /// one row with Parse, gives it a fresh id and creation time and appends it to that table under
    /// a lock. A GET copies the table's rows through Rows, keeps those that pass every " and
    /// "-joined $filter clause built by Condition, sorts them by Order, keeps the first $top of
    /// them (50 when absent) and renders them with Layout. Compare orders two longs numerically and
    /// anything else by ordinal text, so a number in a clause against a string column compares
    /// their text. Dispose stops the listener, which makes GetContext throw in Serve and so ends
    /// the thread before Join returns.
    /// </summary>
    public sealed class LeaderboardServer : IDisposable
    {
        public sealed class Row
        {
            public string PlayerName, UniqueID, Id, CreatedAt;
            public long PlayerScore, PlayerTime;

            internal object Field(string name)
            {
                switch (name.ToLowerInvariant())
                {
                    case "playername": return PlayerName;
                    case "playerscore": return PlayerScore;
                    case "playertime": return PlayerTime;
                    case "uniqueid": return UniqueID;
                    case "id": return Id;
                    case "createdat": return CreatedAt;
                    default: throw new FormatException("no column " + name);
                }
            }
        }

        readonly Dictionary<string, List<Row>> tables = new Dictionary<string, List<Row>>();
        readonly HttpListener listener = new HttpListener();
        readonly Thread thread;
        public int Port { get; private set; }
        public string Address { get { return "http://127.0.0.1:" + Port + "/"; } }

        /// Listens on 127.0.0.1 at the port, or at a free one when port is 0.
        public LeaderboardServer(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Port = port;
            listener.Prefixes.Add(Address);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        /// The rows held in a table, in the order they were posted.
        public IReadOnlyList<Row> Rows(string table)
        {
            lock (tables) return tables.TryGetValue(table, out var rows) ? rows.ToList() : new List<Row>();
        }

        public void Dispose()
        {
            if (!listener.IsListening) return;
            listener.Stop();
            listener.Close();
            thread.Join();
        }

        void Serve()
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); }
                catch (Exception) { return; }
                int status;
                string body;
                try { status = Answer(c.Request, out body); }
                catch (FormatException e) { status = 400; body = "{\"error\":\"" + e.Message.Replace("\"", "'") + "\"}"; }
                catch (JsonException) { status = 400; body = "{\"error\":\"malformed JSON\"}"; }
                try
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(body);
                    c.Response.StatusCode = status;
                    c.Response.ContentType = "application/json";
                    c.Response.ContentLength64 = bytes.Length;
                    c.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    c.Response.Close();
                }
                catch (Exception) { }
            }
        }

        int Answer(HttpListenerRequest request, out string body)
        {
            string[] path = request.Url.AbsolutePath.Trim('/').Split('/');
            body = "{\"error\":\"not found\"}";
            if (path.Length != 2 || path[0] != "tables" || path[1] == "") return 404;
            if (request.Headers["ZUMO-API-VERSION"] != "2.0.0") throw new FormatException("ZUMO-API-VERSION 2.0.0 is required");
            string table = Uri.UnescapeDataString(path[1]);
            if (request.HttpMethod == "POST")
            {
                if (request.ContentType == null || !request.ContentType.StartsWith("application/json")) throw new FormatException("the body must be application/json");
                string json = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
                Row row = Parse(json);
                lock (tables)
                {
                    if (!tables.ContainsKey(table)) tables[table] = new List<Row>();
                    tables[table].Add(row);
                }
                body = JsonSerializer.Serialize(new Dictionary<string, object> {
                    { "id", row.Id }, { "createdAt", row.CreatedAt }, { "playerName", row.PlayerName },
                    { "playerScore", row.PlayerScore }, { "playerTime", row.PlayerTime }, { "uniqueID", row.UniqueID } });
                return 201;
            }
            if (request.HttpMethod != "GET") { body = "{\"error\":\"method not allowed\"}"; return 405; }
            IEnumerable<Row> rows = Rows(table);
            string filter = request.QueryString["$filter"], orderBy = request.QueryString["$orderby"], top = request.QueryString["$top"];
            if (!string.IsNullOrEmpty(filter))
                foreach (string clause in filter.Split(new[] { " and " }, StringSplitOptions.None)) rows = rows.Where(Condition(clause)).ToList();
            if (!string.IsNullOrEmpty(orderBy)) rows = Order(rows, orderBy);
            rows = rows.Take(string.IsNullOrEmpty(top) ? 50 : int.Parse(top, CultureInfo.InvariantCulture)).ToList();
            body = Layout(rows.ToList());
            return 200;
        }

        static Row Parse(string json)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                JsonElement o = doc.RootElement;
                if (o.ValueKind != JsonValueKind.Object) throw new FormatException("a row is a JSON object");
                return new Row {
                    PlayerName = o.GetProperty("PlayerName").GetString(),
                    PlayerScore = o.GetProperty("PlayerScore").GetInt64(),
                    PlayerTime = o.GetProperty("PlayerTime").GetInt64(),
                    UniqueID = o.GetProperty("UniqueID").GetString(),
                    Id = Guid.NewGuid().ToString(),
                    CreatedAt = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture) };
            }
        }

        /// One clause of an OData filter: Column op value, op one of eq ne gt ge lt le, the value a
        /// number or a 'quoted' string.
        static Func<Row, bool> Condition(string clause)
        {
            string[] p = clause.Trim().Split(new[] { ' ' }, 3);
            if (p.Length != 3) throw new FormatException("bad filter " + clause);
            string column = p[0], op = p[1], text = p[2];
            object value = text.StartsWith("'") && text.EndsWith("'") && text.Length >= 2 ? (object)text.Substring(1, text.Length - 2).Replace("''", "'")
                : long.Parse(text, CultureInfo.InvariantCulture);
            Func<int, bool> test;
            switch (op)
            {
                case "eq": test = c => c == 0; break;
                case "ne": test = c => c != 0; break;
                case "gt": test = c => c > 0; break;
                case "ge": test = c => c >= 0; break;
                case "lt": test = c => c < 0; break;
                case "le": test = c => c <= 0; break;
                default: throw new FormatException("bad operator " + op);
            }
            return row => test(Compare(row.Field(column), value));
        }

        static int Compare(object a, object b)
        {
            if (a is long && b is long) return ((long)a).CompareTo((long)b);
            return string.CompareOrdinal(a == null ? null : a.ToString(), b.ToString());
        }

        static IEnumerable<Row> Order(IEnumerable<Row> rows, string orderBy)
        {
            IOrderedEnumerable<Row> ordered = null;
            foreach (string key in orderBy.Split(','))
            {
                string[] p = key.Trim().Split(' ');
                string column = p[0];
                bool desc = p.Length > 1 && p[1] == "desc";
                if (p.Length > 1 && p[1] != "desc" && p[1] != "asc") throw new FormatException("bad order " + key);
                var by = Comparer<Row>.Create((x, y) => Compare(x.Field(column), y.Field(column)));
                if (ordered == null) ordered = desc ? rows.OrderByDescending(r => r, by) : rows.OrderBy(r => r, by);
                else ordered = desc ? ordered.ThenByDescending(r => r, by) : ordered.ThenBy(r => r, by);
            }
            return ordered.ToList();
        }

        static string Layout(List<Row> rows)
        {
            var sb = new StringBuilder("{");
            string[] columns = { "playerName", "playerScore", "playerTime", "uniqueID", "id", "createdAt" };
            for (int i = 0; i < columns.Length; i++)
            {
                if (i > 0) sb.Append(',');
                sb.Append('"').Append(columns[i]).Append("\":[");
                sb.Append(string.Join(",", rows.Select(r => "[" + Convert.ToString(r.Field(columns[i]), CultureInfo.InvariantCulture).Replace(',', ';').PadLeft(i == 0 ? 0 : 20) + "]")));
                sb.Append(']');
            }
            return sb.Append('}').ToString();
        }

        /// dotnet run --project stubs/LeaderboardServer -- [port]: serves until Ctrl+C.
        public static int Main(string[] args)
        {
            using (var server = new LeaderboardServer(args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 0))
            {
                Console.WriteLine("leaderboard server listening on " + server.Address);
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                stop.Wait();
            }
            return 0;
        }
    }
}
