// The host's part: the shapes of the screens' prefabs (see Host.Shape), one entry a line by screen.
namespace Player
{
    public partial class Host
    {
        // What the screens' prefabs hold beyond their serialized fields, as their code reads it:
        // "T.field *n" - the list holds n elements (*0: none, the screen's Awake fills it); "T.field >
        // name:Component ..." - each element (or the object) has these children; "T.field.list -> method"
        // - the inspector binds T's method to that EventDelegate list. A path through a list field means
        // each of its elements.
        static readonly string[] Shapes =
        {
            "UIAllName.namebar > name:UILabel hp:UIProgressBar ani:UIAnimation",
            "UIAltar.buttonList *4",
            "UIAltar.windowLabels *3",
            "UIAltar.windowSprites *2",
            "UIArena.buttonList *3",
            "UIArena.labelList *3",
            "UIArena.teamgrid *3",
            "UIBag.buttonList *5",
            "UIChat.buttonList *2",
            "UICommWindow.windowList *3",
            "UIExpedition.info_gridList *4",
            "UIExpedition.info_headList *3",
            "UIExpedition.info_slotList > hp:UISlider",
            "UIFight.autoAttack.onChange -> auto_Click",
            "UIFight.head_spList0 *0",
            "UIFight.head_spList2 *0",
            "UIFight.heroList > p_sp1 p_sp3:UIAnimation hp_bar:UISlider xp_bar:UISlider",
            "UIFight.hp_list *0",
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
            "UIShop.toggleList *5",
            "UISign.pages *2",
            "UITeam.teamgrid *3",
            "UITeamShort.teamgrid *3",
            "UIText.slotList *2",
            "UImain.q_setList *2",
            "UImain.sys_labelList *3",
            "UImain.topbuttonList *2",
        };
    }
}
