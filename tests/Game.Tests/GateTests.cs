using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using Xunit;

[Collection("net")] // NetBuffer, MessageMap and the dispatcher are static: no test that uses them runs beside another
public class GateTests
{
    [Fact]
    public void LoginRequestGetsItsReplyThroughTheRegisteredHandler()
    {
        GameServer.Server server = new GameServer.Server(null, Path.Combine(Path.GetTempPath(), "gate-" + Guid.NewGuid()), 0, 0);
        server.Start();
        NetThread net = new NetThread();
        try
        {
            // an account over HTTP, with the fields FiveGameMain posts
            HttpResponseMessage http = new HttpClient().PostAsync("http://127.0.0.1:" + server.HttpPort + "/register",
                new FormUrlEncodedContent(new Dictionary<string, string> { { "accountId", "gate01" }, { "password", "secret" } })).Result;
            JsonElement account = JsonDocument.Parse(http.Content.ReadAsStringAsync().Result).RootElement;

            MessageRegister.RegisterMessage();
            NetBuffer.Clear(false);
            net.Start(false);
            net.Connect("127.0.0.1", server.GatePort);
            for (int i = 0; i < 50 && !net.Connected; i++) Thread.Sleep(20);
            net.SendRequest(4097, 0, new login.loginreq { uin = uint.Parse(account.GetProperty("uin").GetString()), privateKey = ulong.Parse(account.GetProperty("key").GetString()) }, 1);

            // the logic thread's step: the frame the net thread received goes to the handler MessageRegister registered
            for (int i = 0; i < 100 && !NetBuffer.DecodeMessage(); i++) Thread.Sleep(20);
            Type dispatcher = typeof(MessageMap).Assembly.GetType("MessageDispatcher");
            object ring = dispatcher.GetField("messages", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object info = ring.GetType().GetMethod("Pop").Invoke(ring, new object[] { dispatcher.GetField("index", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null) });
            Delegate callback = (Delegate)info.GetType().GetField("callback").GetValue(info);
            Assert.IsType<onloginresp>(callback.Target);
            // a new account has no role yet: the code onloginresp answers with the opening battle
            Assert.Equal(unchecked((int)0x8300001D), ((login.loginresp)info.GetType().GetField("message").GetValue(info)).errorcode);
        }
        finally
        {
            net.Stop();
            server.Stop();
        }
    }
}
