// Stand-in for the game's server, which cannot be had: the HTTP account and update-file service and
// the TCP gate that answers the client's protobuf requests, bound to 127.0.0.1 only. Settings:
// GAME_HTTP_PORT (18080), GAME_GATE_PORT (18081), GAME_SERVER_STATE (<cwd>/run/server, where the
// accounts and their state are kept as JSON), GAME_DATA_PATH (else the data/ folder holding version/,
// found by walking up from the current directory and from the program's own folder).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace GameServer
{
    public class Server
    {
        public int HttpPort { get; private set; }
        public int GatePort { get; private set; }
        public string DataPath { get; private set; }
        public string StatePath { get; private set; }

        Game game;
        Http http;
        Gate gate;

        // A port of -1 takes the setting; 0 takes a free port (read it back from HttpPort/GatePort).
        public Server(string dataPath = null, string statePath = null, int httpPort = -1, int gatePort = -1)
        {
            DataPath = dataPath ?? Setting("GAME_DATA_PATH", null) ?? FindData();
            StatePath = statePath ?? Setting("GAME_SERVER_STATE", Path.Combine(Directory.GetCurrentDirectory(), "run", "server"));
            HttpPort = httpPort >= 0 ? httpPort : int.Parse(Setting("GAME_HTTP_PORT", "18080"));
            GatePort = gatePort >= 0 ? gatePort : int.Parse(Setting("GAME_GATE_PORT", "18081"));
        }

        // Returns once both listeners are bound.
        public void Start()
        {
            game = new Game(new Config(DataPath == null ? null : Path.Combine(DataPath, "bins")), StatePath);
            http = new Http(game, DataPath);
            gate = new Gate(game);
            HttpPort = http.HttpPort = http.Start(HttpPort);
            GatePort = http.GatePort = gate.Start(GatePort);
        }

        // The GM's hand, for tests: sets an account's team exp (its level) and tells its client.
        public void SetPlayerExp(string account, int exp)
        {
            game.SetPlayerExp(account, exp);
        }

        public void Stop()
        {
            if (http != null) http.Stop();
            if (gate != null) gate.Stop();
        }

        static string Setting(string name, string def)
        {
            string v = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(v) ? def : v;
        }

        static string FindData()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    if (Directory.Exists(Path.Combine(d.FullName, "data", "version")))
                        return Path.Combine(d.FullName, "data");
                }
            }
            return null;
        }

        static void Main()
        {
            Server server = new Server();
            server.Start();
            Console.WriteLine("game server stand-in: http 127.0.0.1:{0}, gate 127.0.0.1:{1}, data {2}, state {3}",
                server.HttpPort, server.GatePort, server.DataPath ?? "(none)", server.StatePath);
            ManualResetEvent quit = new ManualResetEvent(false);
            using (PosixSignalRegistration.Create(PosixSignal.SIGINT, c => { c.Cancel = true; quit.Set(); }))
            using (PosixSignalRegistration.Create(PosixSignal.SIGTERM, c => { c.Cancel = true; quit.Set(); }))
                quit.WaitOne();
            server.Stop();
        }
    }
}
