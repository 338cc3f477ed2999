// Part of the game-server stand-in: a minimal HTTP/1.1 responder (one request per connection) for the
// account calls of FiveGameMain and Net.Authentication, and the version lists, tables and bundles
// that GameVersion, BinVersion and AssetBundlesVersion fetch from data/.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    class Http
    {
        Game game;
        string data;
        TcpListener listener;
        // The ports this server answers on, which the server list tables give the client.
        public int HttpPort, GatePort;

        public Http(Game game, string data)
        {
            this.game = game;
            this.data = data;
        }

        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            listener.Stop();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => Serve(c));
                }
            }
            catch (Exception) { }
        }

        void Serve(TcpClient c)
        {
            using (c)
            {
                try
                {
                    NetworkStream s = c.GetStream();
                    string head = "";
                    while (!head.EndsWith("\r\n\r\n"))
                    {
                        int b = s.ReadByte();
                        if (b < 0) return;
                        head += (char)b;
                    }
                    string[] lines = head.Split("\r\n");
                    string[] req = lines[0].Split(' ');
                    int length = 0;
                    foreach (string l in lines)
                        if (l.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(l.Substring(15).Trim());
                    byte[] body = new byte[length];
                    for (int n = 0; n < length; ) n += s.Read(body, n, length - n);
                    string path = req[1], query = "";
                    int q = path.IndexOf('?');
                    if (q >= 0) { query = path.Substring(q + 1); path = path.Substring(0, q); }
                    Answer(s, req[0], Uri.UnescapeDataString(path), Form(query), Form(Encoding.UTF8.GetString(body)));
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("http: " + e.Message);
                }
            }
        }

        void Answer(Stream s, string method, string path, Dictionary<string, string> query, Dictionary<string, string> form)
        {
            if (method == "GET")
            {
                string[] parts = path.TrimStart('/').Split('/', 2);
                string file = data == null || parts.Length < 2 || parts[1].Contains("..") ? null : Path.Combine(data, parts[0], parts[1]);
                if ((parts[0] == "version" || parts[0] == "bins" || parts[0] == "assetbundles") && file != null && File.Exists(file))
                    Reply(s, 200, "application/octet-stream", parts[0] == "bins" ? Table(parts[1], file) : File.ReadAllBytes(file));
                else
                    Reply(s, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
                return;
            }
            object json;
            lock (game)
            {
                if (path == "/dispatch.php" && Get(query, "p") == "uc" && Get(query, "do") == "account")
                    json = game.SdkAccount(Get(form, "sid"));
                else if (path == "/login" || path == "/register" || path == "/reconnect")
                    json = game.HttpAccount(path.Substring(1), Get(form, "accountId"), Get(form, "password"));
                else
                    json = null;
            }
            if (json == null)
                Reply(s, 404, "text/plain", Encoding.UTF8.GetBytes("not found"));
            else
                Reply(s, 200, "application/json", JsonSerializer.SerializeToUtf8Bytes(json));
        }

        // The server list tables name this server: their gates and auth servers are where it listens.
        byte[] Table(string name, string file)
        {
            object table;
            using (FileStream f = File.OpenRead(file))
            {
                if (name == "zone_c")
                {
                    veldarex.ZONE_ARRAY zones = ProtoBuf.Serializer.Deserialize<veldarex.ZONE_ARRAY>(f);
                    foreach (veldarex.ZONE z in zones.items)
                        foreach (veldarex.ZONE.gateinfo g in z.gate_table) { g.ip = "127.0.0.1"; g.port = GatePort; }
                    table = zones;
                }
                else if (name == "auth_c")
                {
                    veldarex.AUTH_ARRAY auths = ProtoBuf.Serializer.Deserialize<veldarex.AUTH_ARRAY>(f);
                    foreach (veldarex.AUTH a in auths.items) { a.ip = "127.0.0.1"; a.port = HttpPort; }
                    table = auths;
                }
                else
                    return File.ReadAllBytes(file);
            }
            MemoryStream m = new MemoryStream();
            ProtoBuf.Serializer.NonGeneric.Serialize(m, table);
            return m.ToArray();
        }

        static string Get(Dictionary<string, string> d, string k)
        {
            string v;
            return d.TryGetValue(k, out v) ? v : "";
        }

        static Dictionary<string, string> Form(string text)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=', 2);
                d[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
            }
            return d;
        }

        static void Reply(Stream s, int code, string type, byte[] body)
        {
            string head = string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
                code, code == 200 ? "OK" : "Not Found", type, body.Length);
            byte[] h = Encoding.ASCII.GetBytes(head);
            s.Write(h, 0, h.Length);
            s.Write(body, 0, body.Length);
        }
    }
}
