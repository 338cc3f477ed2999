// The host's part: the shapes of the screens' prefabs (see Host.Shape), one entry a line by screen.
namespace Player
{
    public partial class Host
    {
        // What the screens' prefabs hold beyond their serialized fields, as their code reads it:
        // "T.field *n" - the list holds n elements; "T.field > name:Component ..." - each element (or
        // the object) has these children ("." names the element itself, for its own components);
        // "T.field.list -> method" - the inspector binds T's method to that EventDelegate list;
        // "T.field = T2" - the inspector sets that GameObject field to screen T2's object. A path
        // through a list field means each of its elements, or the one numbered next (T.list.2.field).
        static readonly string[] Shapes =
        {
            "UIAchieve.copyobj.buttonList.eventReceiver = UIAchieve",
            "UIAchieve.objList.buttonList.eventReceiver = UIAchieve",
            "UIAllName.namebar > name:UILabel hp:UIProgressBar ani:UIAnimation",
            "UIAltar.buttonList *4",
            "UIAltar.objList > .:TweenScale",
            "UIAltar.windowLabels *3",
            "UIAltar.windowSprites *2",
            "UIArena.buttonList *3",
            "UIArena.labelList *3",
            "UIArena.teamgrid *3",
            "UIBag.buttonList *5",
            "UIBag.buttonList.0.onChange -> button0Click",
            "UIBag.buttonList.1.onChange -> button1Click",
            "UIBag.buttonList.2.onChange -> button2Click",
            "UIBag.buttonList.3.onChange -> button3Click",
            "UIBag.buttonList.4.onChange -> button4Click",
            "UIChat.buttonList *2",
            "UIChat.buttonList.0.onChange -> button0Click",
            "UIChat.buttonList.1.onChange -> button1Click",
            "UICommWindow.tsTweens *3",
            "UICommWindow.windowList *3",
            "UIExpedition.info_gridList *4",
            "UIExpedition.info_headList *3",
            "UIExpedition.info_slotList > hp:UISlider",
            "UIFight.heroList *2",
            "UIFight.heroList > p_sp1 p_sp3:UIAnimation hp_bar:UISlider xp_bar:UISlider",
            "UIFight.labelList *2",
            "UIFuwen.labelList *3",
            "UIGameResult.labelList *3",
            "UIGameResult.starList *3",
            "UIHeroOp.buttonList *4",
            "UIHeroOp.button_sp *2",
            "UIHeroOp.pageList *5",
            "UIHeroOp.scrollList *4",
            "UIHeroOp.skill_slotList > ani:UIAnimation",
            "UIHeros.scrollList *2",
            "UIHeros.slotList > soul:UISlider",
            "UIHeros.slotList.buttonList *2",
            "UIHud.namebar > name:UILabel dialog:UILabel:TypewriterEffect:TweenScale bk:UISprite frame:UISprite warning:UISprite",
            "UIMap.buttonList *2",
            "UIMap.objList *4",
            "UIMine.labelList *3",
            "UIMine.title_List *3",
            "UIMovie.textlabel.onFinished -> textEndCall",
            "UIRank.buttonList *2",
            "UIRank.buttonList.0.onChange -> button0Click",
            "UIRank.buttonList.1.onChange -> button1Click",
            "UIRank.slotList.starsp *2",
            "UIShop.toggleList *5",
            "UIShop.toggleList.0.onChange -> page0Click",
            "UIShop.toggleList.1.onChange -> page1Click",
            "UIShop.toggleList.2.onChange -> page2Click",
            "UIShop.toggleList.3.onChange -> page3Click",
            "UIShop.toggleList.4.onChange -> page4Click",
            "UISign.pages *2",
            "UITask.copyobj.buttonList.eventReceiver = UITask",
            "UITask.objList.buttonList.eventReceiver = UITask",
            "UITeam.teamgrid *3",
            "UITeamShort.teamgrid *3",
            "UIText.slotList *2",
            "UImain.q_setList *2",
            "UImain.q_setList.0.onChange -> q_button0Click",
            "UImain.q_setList.1.onChange -> q_button1Click",
            "UImain.sys_labelList *3",
            "UImain.topbuttonList *2",
            "ui_info_manager.audioList *2",
        };
    }
}
