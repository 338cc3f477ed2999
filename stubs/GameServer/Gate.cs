// Part of the game-server stand-in: the TCP gate. Client frames are 0x00, then the game's CSHead
// (big-endian length = 12 + body, roleid, msgid, serverid) and a protobuf body; answers are CSHead
// (length counting the whole frame) and the body, the reply id being the request id + 4096.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ProtoBuf;

namespace GameServer
{
    class Session
    {
        public Account Acc;
        public short ServerId;
        public TcpClient Client;
        public HashSet<int> Items = new HashSet<int>(), Energy = new HashSet<int>(), HeroExp = new HashSet<int>();
        public bool PlayerExp;
        public List<KeyValuePair<int, IExtensible>> Pushes = new List<KeyValuePair<int, IExtensible>>();

        public Role R { get { return Acc == null ? null : Acc.Role; } }

        public void Send(int msgid, IExtensible msg)
        {
            MemoryStream ms = new MemoryStream();
            Serializer.Serialize(ms, msg);
            byte[] buf = new byte[12 + ms.Length];
            CSHead head = new CSHead();
            head.length = buf.Length;
            head.roleid = R == null ? 0 : R.Id;
            head.messageid = (short)msgid;
            head.serverid = ServerId;
            int offset = 0;
            head.Encode(ref buf, ref offset);
            ms.ToArray().CopyTo(buf, offset);
            try
            {
                lock (this) Client.GetStream().Write(buf, 0, buf.Length);
            }
            catch (Exception) { }
        }

        public void Push(int msgid, IExtensible msg)
        {
            Pushes.Add(new KeyValuePair<int, IExtensible>(msgid, msg));
        }

        public void Close()
        {
            Client.Close();
        }
    }

    class Gate
    {
        Game game;
        TcpListener listener;

        public Gate(Game game)
        {
            this.game = game;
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
            Session[] online;
            lock (game)
            {
                online = game.Online.ToArray();
                foreach (Session s in online)
                    s.Send(8199, new login.serverofflinenoti { serverid = s.ServerId });
                game.Save();
            }
            // A moment for the clients to read the notice before the connections close.
            Thread.Sleep(1000);
            foreach (Session s in online)
                s.Close();
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    Session s = new Session { Client = listener.AcceptTcpClient() };
                    new Thread(() => Run(s)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        void Run(Session s)
        {
            try
            {
                Stream st = s.Client.GetStream();
                byte[] len = new byte[4];
                while (Read(st, new byte[1]) && Read(st, len))
                {
                    int offset = 0, length = 0;
                    CodeEngine.Decode(len, ref offset, ref length);
                    byte[] frame = new byte[length];
                    len.CopyTo(frame, 0);
                    if (length < 12 || !Read(st, frame, 4)) break;
                    CSHead head = new CSHead();
                    offset = 0;
                    head.Decode(frame, ref offset);
                    byte[] body = new byte[length - 12];
                    Array.Copy(frame, 12, body, 0, body.Length);
                    s.ServerId = head.serverid;
                    game.Handle(s, head.messageid, body);
                }
            }
            catch (IOException) { }
            catch (Exception e)
            {
                Console.Error.WriteLine("gate: " + e.Message);
            }
            lock (game) game.Online.Remove(s);
            s.Client.Close();
        }

        static bool Read(Stream st, byte[] buf, int from = 0)
        {
            for (int n = from; n < buf.Length; )
            {
                int r = st.Read(buf, n, buf.Length - n);
                if (r <= 0) return false;
                n += r;
            }
            return true;
        }
    }
}
