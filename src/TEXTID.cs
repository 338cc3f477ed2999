
/// <summary>
/// Indexes into ui_info_manager.stringList.
/// </summary>
public enum TEXTID
{
    BUYVIT1 = 7,
    LEVEL = 14,
    GETVIT4 = 0xbc,
    BUYVIT4 = 0xbd,
    GETVIT1 = 0xbd,
    BUYVIT3 = 190,
}
