/*
 * Checks the wire codec: CSHead writes its four fields big-endian in 12 bytes and reads them back,
 * and a string whose length prefix runs past the buffer is refused.
 */
using Xunit;

public class NetCodecTests
{
    [Fact]
    public void HeaderIsBigEndianAndDecodesBack()
    {
        // The header NetThread.SendRequest writes: length, roleid, msgid, serverid.
        CSHead head = new CSHead { length = 15, roleid = 300, messageid = 4100, serverid = 1 };
        // Twelve bytes: 4 for length, 4 for roleid, 2 for messageid and 2 for serverid.
        byte[] buf = new byte[12];
        int offset = 0;
        head.Encode(ref buf, ref offset);
        Assert.Equal(12, offset);
        // Big-endian: roleid 300 becomes 0,0,1,44 (1×256 + 44), and messageid 4100 becomes
        // 0x10,0x04.
        Assert.Equal(new byte[] { 0, 0, 0, 15, 0, 0, 1, 44, 0x10, 0x04, 0, 1 }, buf);

        CSHead back = new CSHead();
        offset = 0;
        back.Decode(buf, ref offset);
        Assert.Equal((300, (short)4100, (short)1, 15), (back.roleid, back.messageid, back.serverid, back.length));
    }

    [Fact]
    public void StringLengthPastTheBufferIsRefused()
    {
        // The prefix claims 9 bytes, but only one follows it.
        byte[] buf = { 0, 0, 0, 9, 65 };
        int offset = 0;
        string s = null;
        Assert.Throws<System.IO.InvalidDataException>(() => CodeEngine.Decode(buf, ref offset, ref s));
    }
}
