// Stands in for the remote check-in server that DataService calls: a small test/dev stand-in,
// not the real server. State lives in memory only; data.json is read once at start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CheckInServer;

class Fail : Exception { public int Code; public Fail(int code, string msg) : base(msg) { Code = code; } }

class Req
{
    public string Method, Path, ContentType; public Dictionary<string, string> Q = new(); public byte[] Body;
    public string this[string k] => Q.TryGetValue(k, out var v) ? v : null;
}

static class Program
{
    static string Base, Dir = AppDomain.CurrentDomain.BaseDirectory;
    static JObject Db;
    static readonly List<string[]> Checks = new(); // eventId, checkCode, checkPointId
    static readonly Dictionary<string, byte[]> Uploads = new();
    static int Seq;

    static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 5180;
        Base = "http://127.0.0.1:" + port;
        string file = args.Length > 1 ? args[1] : Path.Combine(Dir, "data.json");
        Db = JObject.Parse(File.ReadAllText(file, Encoding.UTF8).Replace("{server}", Base));
        foreach (var e in Db["Events"].Select(x => x["Event"]).Where(x => x["Topics"].Type == JTokenType.Integer)) // "Topics":1001 = copy 1001's
            e["Topics"] = new JArray(Ev(S(e, "Topics"))["Event"]["Topics"].Select(t => { t = t.DeepClone(); t["TaskId"] = e["Id"]; return t; }));
        // A raw TcpListener, not HttpListener: Mono's HttpListener answers 411 to a POST without
        // Content-Length, which is what the client sends for QueryAllAttendees (no body).
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("Check-in server stand-in on " + Base + "/ (data: " + file + ")");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    static string Line(Stream s)
    {
        var b = new List<byte>();
        for (int c; (c = s.ReadByte()) >= 0 && c != '\n';) b.Add((byte)c);
        return Encoding.UTF8.GetString(b.ToArray()).TrimEnd('\r');
    }

    static void ReadN(Stream s, MemoryStream to, int n)
    {
        var buf = new byte[n];
        for (int got = 0, r; got < n; got += r) if ((r = s.Read(buf, got, n - got)) <= 0) throw new IOException("short body");
        to.Write(buf, 0, n);
    }

    /// <summary>
    /// Serves exactly one request per connection and then closes it, whereas HTTP/1.1 keeps
    /// connections open by default; the Connection: close header written below tells the client so.
    /// </summary>
    static void Serve(TcpClient client)
    {
        using (client)
        using (var s = client.GetStream())
            try
            {
                var first = Line(s).Split(' ');
                if (first.Length < 2) return;
                var h = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                for (string l; (l = Line(s)).Length > 0;) { int i = l.IndexOf(':'); if (i > 0) h[l.Substring(0, i).Trim()] = l.Substring(i + 1).Trim(); }
                if (Is(Hd(h, "Expect"), "100-continue")) s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"), 0, 25);
                var body = new MemoryStream();
                // Only a Content-Length body is read: a request sent with Transfer-Encoding
                // chunked, which an HTTP/1.1 server is required to accept, reaches Handle here
                // with an empty body.
                if (int.TryParse(Hd(h, "Content-Length"), out var cl) && cl > 0) ReadN(s, body, cl);
                var uri = new Uri("http://x" + first[1]);
                var req = new Req { Method = first[0], Path = Uri.UnescapeDataString(uri.AbsolutePath), ContentType = Hd(h, "Content-Type"), Body = body.ToArray() };
                foreach (var kv in uri.Query.TrimStart('?').Split('&').Where(x => x.Length > 0).Select(x => x.Replace('+', ' ').Split(new[] { '=' }, 2)))
                    req.Q[Uri.UnescapeDataString(kv[0])] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "";
                int code = 200; string type = "application/json; charset=utf-8"; byte[] res;
                try { lock (Db) res = Handle(req, ref type); }
                catch (Fail f) { code = f.Code; res = Utf8(new JObject { ["error"] = f.Message }); }
                catch (Exception e) { code = 400; res = Utf8(new JObject { ["error"] = e.Message }); }
                Console.WriteLine("{0} {1} -> {2}", first[0], first[1], code);
                var head = Encoding.ASCII.GetBytes($"HTTP/1.1 {code} {(code == 200 ? "OK" : "Error")}\r\nContent-Type: {type}\r\nContent-Length: {res.Length}\r\nConnection: close\r\n\r\n");
                s.Write(head, 0, head.Length);
                s.Write(res, 0, res.Length);
            }
            catch (Exception e) { Console.WriteLine("connection failed: " + e.Message); }
    }

    static string Hd(Dictionary<string, string> h, string k) => h.TryGetValue(k, out var v) ? v : "";
    static byte[] Utf8(object o) => Encoding.UTF8.GetBytes(o as string ?? JsonConvert.SerializeObject(o));
    static bool Is(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    static string S(JToken t, string k) => (string)t[k];

    static byte[] Handle(Req q, ref string type)
    {
        string path = q.Path, m = q.Method;
        if (Is(m, "GET") && Regex.IsMatch(path, "^/(images|uploads)/"))
        {
            string name = Path.GetFileName(path), f = Path.Combine(Dir, "images", name), ext = Path.GetExtension(name).ToLowerInvariant();
            byte[] data = null;
            if (path.StartsWith("/uploads/")) Uploads.TryGetValue(name, out data);
            else if (File.Exists(f)) data = File.ReadAllBytes(f);
            type = ext == ".png" ? "image/png" : ext == ".jpg" ? "image/jpeg" : "application/octet-stream";
            return data ?? throw new Fail(404, "no such file");
        }
        if (Is(m, "POST") && path == "/MicroSurvey/Uploader/UploadImg") return Upload(q);
        const string pre = "/Event/CheckInHelper/";
        if (!path.StartsWith(pre)) throw new Fail(404, "unknown path");
        var parts = path.Substring(pre.Length).Split('/');
        string action = parts[0];
        if (parts.Length == 2 && Is(m, "POST"))
        {
            string b = Encoding.UTF8.GetString(q.Body);
            return Utf8(Post(action, Ev(parts[1]), string.IsNullOrWhiteSpace(b) ? new JObject() : JObject.Parse(b)));
        }
        if (Is(m, "GET") && parts.Length == 1 && (action == "TryLogin" || action == "QueryEvents"))
        {
            var u = Db["Users"].FirstOrDefault(x => S(x, "Code") == (q["code"] ?? q["tel"]));
            bool ok = u != null && S(u, "Pwd") == q["password"];
            if (action == "TryLogin")
                return Utf8(!ok ? new JObject { ["Result"] = "Fail" }
                    : new JObject { ["Result"] = "Success", ["Role"] = u["Role"], ["TaskId"] = u["TaskId"], ["PointId"] = u["PointId"] });
            if (!ok) throw new Fail(403, "unknown user or wrong password");
            return Utf8(new JArray(u["Events"].Select(id => Ev((string)id)["Event"])
                .Select(e => new JObject { ["Id"] = e["Id"], ["Title"] = e["Title"], ["BeginTime"] = e["BeginTime"] })));
        }
        if (parts.Length != 1 || !Is(m, "GET") || !action.StartsWith("TryCheck") && action != "DownloadEventData") throw new Fail(404, "unknown call");
        var ev = Ev(q["taskId"]);
        if (action == "DownloadEventData") return Utf8(ev);
        type = "text/plain; charset=utf-8";
        string cp = q["checkPointId"];
        int n = action == "TryCheckSignIn" ? Checks.Count(c => c[0] == q["taskId"] && c[1] == q["checkCode"] && c[2] == cp)
              : action == "TryCheckUseCheckScope" ? ev["CheckPointTmplRelationModels"].Count(r => S(r, "CheckPointId") == cp)
              : action == "TryCheckHasAttendee" ? ev["CheckPointBindModels"].Count(r => S(r, "CheckPointId") == cp && S(r, "AttendeeId") == q["attendeeId"])
              : throw new Fail(404, "unknown call");
        return Utf8(n.ToString());
    }

    static JObject Ev(string id) =>
        (JObject)Db["Events"].FirstOrDefault(e => id != null && S(e["Event"], "Id") == id) ?? throw new Fail(404, "unknown event " + id);

    static object Post(string action, JObject ev, JObject p)
    {
        string eid = S(ev["Event"], "Id");
        var atts = (JArray)ev["Attendees"];
        var cps = (JArray)ev["Event"]["CheckPoints"];
        switch (action)
        {
            case "TryAddCheckPoint":
                string title = S(p, "checkpointTitle");
                if (string.IsNullOrWhiteSpace(title)) throw new Fail(400, "checkpointTitle missing");
                var ncp = new JObject { ["Id"] = "cp" + Guid.NewGuid().ToString("N").Substring(0, 8), ["Title"] = title, ["PrintTemplate"] = null };
                var last = cps.FirstOrDefault(c => S(c, "Id") == "0"); // "新增签到点" stays last
                if (last != null) last.AddBeforeSelf(ncp); else cps.Add(ncp);
                var copy = (JObject)ev.DeepClone();
                copy["Event"]["CheckPoints"] = new JArray(ncp);
                return copy;
            case "UploadCheckInData":
                foreach (var r in p["checkinDatas"] ?? new JArray()) Checks.Add(new[] { eid, S(r, "CheckCode"), S(r, "CheckPointId") });
                return "true";
            case "SearchAttendee": // same rules as SQliteTaskService.QueryAttendeeObj
                string s = S(p, "searchStr") ?? "";
                string idTopic = S(ev["Event"]["Topics"].FirstOrDefault(t => (int)t["Type"] == 0 && (int?)t["TopicBody"]?["BlankFillingType"] == 12) ?? new JObject(), "Id");
                return new JArray(atts.Where(a => S(a, "CheckCode") == s || Is(S(a, "Name"), s)
                    || (s.Length == 4 ? (S(a, "Tel") ?? "").EndsWith(s) : S(a, "Tel") == s)
                    || idTopic != null && Is((string)a["Datas"]?[idTopic], s)));
            case "QueryAllAttendees":
                return atts;
            case "InsertAttendee": // takes and answers the app's Models/Attendee; stored as an AttendeeObj
                var at = p["attendee"] as JObject ?? throw new Fail(400, "attendee missing");
                if (string.IsNullOrEmpty(S(at, "Id"))) at["Id"] = Guid.NewGuid().ToString("N");
                while (string.IsNullOrEmpty(S(at, "CheckInCode")) || atts.Any(x => S(x, "CheckCode") == S(at, "CheckInCode") && S(x, "Id") != S(at, "Id")))
                    at["CheckInCode"] = eid + (9000 + ++Seq).ToString("D4");
                at["TaskId"] = int.Parse(eid);
                var datas = at["RegistrationInfo"] as JObject ?? new JObject();
                foreach (var t in ev["Event"]["Topics"]) datas[S(t, "Id")] ??= ""; // the client reads Datas[topicId] unguarded
                at["RegistrationInfo"] = datas;
                atts.Where(x => S(x, "Id") == S(at, "Id")).ToList().ForEach(x => x.Remove());
                atts.Add(new JObject
                {
                    ["Id"] = at["Id"], ["CheckCode"] = at["CheckInCode"], ["Tel"] = at["Telephone"], ["Name"] = at["Name"], ["TicketId"] = at["TicketId"],
                    ["TicketTitle"] = at["TicketTitle"], ["Datas"] = datas.DeepClone(), ["Source"] = at["Source"] ?? 0
                });
                return at;
            case "CheckIn":
                var a1 = atts.FirstOrDefault(x => S(x, "Id") == S(p, "attendeeId")) ?? throw new Fail(404, "unknown attendee");
                var cp = cps.FirstOrDefault(c => S(c, "Id") == S(p, "checkpointId") && S(c, "Id") != "0") ?? throw new Fail(404, "unknown check point");
                var d = p["direction"];
                // CheckinDirection: In 0, Out 1, None 2 (the client sends the enum name)
                int dir = d?.Type == JTokenType.Integer ? (int)d : Array.FindIndex(new[] { "In", "Out", "None" }, x => Is(x, (string)d));
                if (dir < 0 || dir > 2) throw new Fail(400, "direction must be In, Out or None");
                Checks.Add(new[] { eid, S(a1, "CheckCode"), S(cp, "Id") });
                return new JObject
                {
                    ["Id"] = Guid.NewGuid().ToString("N"), ["Name"] = a1["Name"], ["AttendeeId"] = a1["Id"], ["CheckinpointId"] = cp["Id"], ["CheckinpointTitle"] = cp["Title"],
                    ["Checkintime"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), ["CheckinWay"] = 0, ["CheckinDirection"] = dir
                };
        }
        throw new Fail(404, "unknown call " + action);
    }

    static int Find(byte[] h, byte[] n, int from)
    {
        for (int i = from; i >= 0 && i <= h.Length - n.Length; i++)
        {
            int j = 0;
            while (j < n.Length && h[i + j] == n[j]) j++;
            if (j == n.Length) return i;
        }
        return -1;
    }

    // Tolerant multipart reader: takes the part named "file", which ends at the next "\r\n--boundary"
    // (the client closes with "\r\n--boundary\r\n", never "--boundary--") or at the end of the body.
    static byte[] Upload(Req q)
    {
        var bm = Regex.Match(q.ContentType ?? "", "boundary=\"?([^\";]+)", RegexOptions.IgnoreCase);
        if (!bm.Success) throw new Fail(400, "not multipart");
        byte[] all = q.Body, sep = Encoding.ASCII.GetBytes("\r\n--" + bm.Groups[1].Value.Trim());
        for (int at = Find(all, sep.Skip(2).ToArray(), 0); at >= 0;)
        {
            int hEnd = Find(all, Encoding.ASCII.GetBytes("\r\n\r\n"), at);
            if (hEnd < 0) break;
            string head = Encoding.UTF8.GetString(all, at, hEnd - at);
            int start = hEnd + 4, end = Find(all, sep, start);
            if (end < 0) end = all.Length;
            if (Regex.IsMatch(head, "[;\\s]name=\"file\"", RegexOptions.IgnoreCase))
            {
                string ext = Regex.Match(head, "filename=\"[^\"]*?(\\.[A-Za-z0-9]+)\"").Groups[1].Value;
                string name = Guid.NewGuid().ToString("N") + (ext.Length > 1 ? ext : ".bin");
                Uploads[name] = all.Skip(start).Take(end - start).ToArray();
                return Utf8(new JObject { [Base + "/uploads/" + name] = "ok" }.ToString(Formatting.None) + "\n");
            }
            at = end < all.Length ? end + 2 : -1;
        }
        throw new Fail(400, "no part named file");
    }
}
