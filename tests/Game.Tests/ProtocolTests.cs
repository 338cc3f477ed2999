using System.IO;
using ProtoBuf;
using Xunit;

[Collection("net")]
public class ProtocolTests
{
    // A frame: [lead zero bytes] big-endian length (12 + body), roleid, msgid, serverid, protobuf body.
    static byte[] Frame(short msgid, IExtensible body, int lead)
    {
        MemoryStream ms = new MemoryStream();
        Serializer.Serialize(ms, body);
        byte[] buf = new byte[lead + 12 + ms.Length];
        int offset = lead;
        new CSHead { length = 12 + (int)ms.Length, roleid = 300, messageid = msgid, serverid = 1 }.Encode(ref buf, ref offset);
        ms.ToArray().CopyTo(buf, offset);
        return buf;
    }

    [Fact]
    public void HeartbeatRequestAndReplyReachTheHandlerMessageRegisterRegisters()
    {
        // The request as the client frames it (leading 0x00) and the server reads it.
        byte[] req = Frame(4100, new login.heartbeatreq { roleid = 300 }, 1);
        CSHead head = new CSHead();
        int offset = 1;
        head.Decode(req, ref offset);
        Assert.Equal(300, Serializer.Deserialize<login.heartbeatreq>(new MemoryStream(req, offset, head.length - 12)).roleid);

        // The reply through NetBuffer, MessageMap and the main-thread dispatcher (internal, hence reflection).
        MessageRegister.RegisterMessage();
        System.Type dispatcher = typeof(MessageMap).Assembly.GetType("MessageDispatcher");
        int handled = 0;
        dispatcher.GetField("OnReceiveMessageCallback").SetValue(null, (OnReceiveMessage)(() => handled++));
        NetBuffer.Clear(false);
        byte[] resp = Frame(8196, new login.heartbeatresp(), 0);
        NetBuffer.ReceiveOneMessage(resp, resp.Length);
        Assert.True(NetBuffer.DecodeMessage());
        dispatcher.GetMethod("DispatchMessage").Invoke(null, null);
        Assert.Equal(1, handled);
    }
}
