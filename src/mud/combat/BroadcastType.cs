using mud.common;
using mud.message;
using mud.login;
using mud.gain;
using mud.chat;
using mud.po;
using mud.warofkings;
using mud.map;
using mud.extra;

namespace mud.combat
{
    /// <summary>
    /// P2P is zero, so a default-initialized broadcast type means P2P.
    /// </summary>
    public enum BroadcastType
    {
        P2P,
        BROADCAST
    }
}
