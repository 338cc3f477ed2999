/*
 * Mission kinds have fixed numbers, and INVALID is zero, so an unset value defaults to it.
 */
namespace mud
{
    public enum MissionType
    {
        INVALID = 0,
        HOME = 1,
        BATTLESHOW = 2,
        NOOBSGUIDE = 3,
        BATTLE = 4,
        ARENA = 5,
        Expedition = 6,
        Mine = 7,
        HIDDENBATTLE = 8
    }
}
