/*
 * Two delivery modes; P2P is zero, so an unset value defaults to it.
 */
namespace mud.combat
{
    public enum BroadcastType
    {
        P2P,
        BROADCAST
    }
}
