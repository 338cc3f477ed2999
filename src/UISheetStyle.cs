/*
 * Maps button_style values to the four sprite names a UIMixButton uses for its normal, hover,
 * pressed and disabled states, then turns pixel snapping off and forces an update.
 * UIMixButton.refreash calls setStyle with its own _buttonstyle and refits its collider
 * afterwards. Styles that have no case, custom among them, keep whatever sprite names the button
 * already has, although pixelSnap and forceUpdate still apply to them. Each case writes all four
 * names, so switching styles never leaves a name over from the previous style.
 */
using UnityEngine;

public class UISheetStyle
{
    /// <summary>
    /// Members are consecutive ints counted from custom=0, so inserting one renumbers those after
    /// it and changes what serialized _buttonstyle fields resolve to.
    /// </summary>
    public enum button_style
    {
        custom=0,//自定义
        comm0,
        comm1,
        close,
        new0,
        new1,
        newclose0,
        newcomm0,
        louder,
        keyboard,
        newcomm1,
        newadd0,
        dota_close0,
        dota_close1,
        dota_comm0,
        dota_comm1,
        dota_add0,
    }

    /// <summary>
    /// setStyle needs a non-null button; it changes only sprite names and pixelSnap, not size or
    /// collider.
    /// </summary>
    public static void setStyle(button_style st,UIMixButton button)
    {
        switch (st)
        {
            case button_style.comm0:
                {
                    // Hover reuses the normal sprite in every case, so hovering shows no change;
                    // in this case the disabled state also reuses the pressed sprite.
                    button.normalSprite = "bt_1_changtai";
                    button.hoverSprite = "bt_1_changtai";
                    button.pressedSprite = "bt_1_dianji";
                    button.disabledSprite = "bt_1_dianji";
                }
                break;
            case button_style.comm1:
                {
                    // Every state is set to an empty name here, unlike custom, which leaves the
                    // existing names untouched.
                    button.normalSprite = string.Empty;
                    button.hoverSprite = string.Empty;
                    button.pressedSprite = string.Empty;
                    button.disabledSprite = string.Empty;
                }
                break;
            case button_style.close:
                {
                    // This case follows the comm0 pattern, with disabled sharing the pressed
                    // sprite.
                    button.normalSprite = "guanbi_changtai";
                    button.hoverSprite = "guanbi_changtai";
                    button.pressedSprite = "guanbi_dianji";
                    button.disabledSprite = "guanbi_dianji";
                }
                break;
            case button_style.new0:
                {
                    // From this case on, disabled mostly reuses the normal sprite, so only the
                    // pressed state gets a distinct image.
                    button.normalSprite = "UIty_07";
                    button.hoverSprite = "UIty_07";
                    button.pressedSprite = "UIty_56";
                    button.disabledSprite = "UIty_07";
                }
                break;
            case button_style.new1:
                {
                    button.normalSprite = "UIty_08";
                    button.hoverSprite = "UIty_08";
                    button.pressedSprite = "UIty_57";
                    button.disabledSprite = "UIty_08";
                }
                break;
            case button_style.newclose0:
                {
                    button.normalSprite = "UIqt_02";
                    button.hoverSprite = "UIqt_02";
                    button.pressedSprite = "UIqt_01";
                    button.disabledSprite = "UIqt_02";
                }
                break;
            case button_style.newcomm0:
                {
                    button.normalSprite = "UIqt_08";
                    button.hoverSprite = "UIqt_08";
                    button.pressedSprite = "UIqt_12";
                    button.disabledSprite = "UIqt_08";
                }
                break;
            case button_style.newcomm1:
                {
                    button.normalSprite = "UIqt_07";
                    button.hoverSprite = "UIqt_07";
                    button.pressedSprite = "UIqt_11";
                    button.disabledSprite = "UIqt_07";
                }
                break;
            case button_style.louder:
                {
                    button.normalSprite = "UIqt_85";
                    button.hoverSprite = "UIqt_85";
                    button.pressedSprite = "UIqt_86";
                    button.disabledSprite = "UIqt_85";
                }
                break;
            case button_style.keyboard:
                {
                    button.normalSprite = "UIqt_87";
                    button.hoverSprite = "UIqt_87";
                    button.pressedSprite = "UIqt_88";
                    button.disabledSprite = "UIqt_87";
                }
                break;
            case button_style.newadd0:
                {
                    button.normalSprite = "UIqt_25";
                    button.hoverSprite = "UIqt_25";
                    button.pressedSprite = "UIqt_24";
                    button.disabledSprite = "UIqt_25";
                }
                break;
            case button_style.dota_close0:
                {
                    button.normalSprite = "backbtn";
                    button.hoverSprite = "backbtn";
                    button.pressedSprite = "backbtn-disabled";
                    button.disabledSprite = "backbtn";
                }
                break;
            case button_style.dota_close1:
                {
                    button.normalSprite = "herodetail-detail-close";
                    button.hoverSprite = "herodetail-detail-close";
                    button.pressedSprite = "herodetail-detail-close-p";
                    button.disabledSprite = "herodetail-detail-close";
                }
                break;
            case button_style.dota_comm0:
                {
                    // This is one of two cases whose disabled sprite differs from both the normal
                    // and pressed sprites.
                    button.normalSprite = "herodetail-upgrade";
                    button.hoverSprite = "herodetail-upgrade";
                    button.pressedSprite = "herodetail-upgrade-mask";
                    button.disabledSprite = "herodetail-upgrade-disabled";
                }
                break;
            case button_style.dota_comm1:
                {
                    // Like the case above, this one has separate sprites for normal, pressed and
                    // disabled.
                    button.normalSprite = "btbig_1_changtai";
                    button.hoverSprite = "btbig_1_changtai";
                    button.pressedSprite = "btbig_1_dianji";
                    button.disabledSprite = "btbig_1_hui";
                }
                break;
            case button_style.dota_add0:
                {
                    button.normalSprite = "main_status_plus_icon_1.pvr";
                    button.hoverSprite = "main_status_plus_icon_1.pvr";
                    button.pressedSprite = "main_status_plus_icon_2.pvr";
                    button.disabledSprite = "main_status_plus_icon_1.pvr";
                }
                break;
        }
        // This runs after the switch for every style, including unmatched ones, so any call to
        // setStyle turns pixelSnap off.
        button.pixelSnap = false;
        // forceUpdate is called last, after all four names and pixelSnap have been set.
        button.forceUpdate();
    }
}
