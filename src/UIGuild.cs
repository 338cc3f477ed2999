/*
 * Guild window kept as a static instance and hidden at start; showing or hiding it notifies the
 * info manager, and button0Click only shows message 184.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGuild : MonoBehaviour
{
    public static UIGuild instance;

    public List<UIcommSlot> memberList = new List<UIcommSlot>();


    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        setActive(false);
    }

    public void setActive(bool flg)
    {
        this.gameObject.SetActive(flg);
        ui_info_manager.instance.windowNotify(this.gameObject, flg);
        if (flg)
        {
            // Each opening refreshes the first member slot with the player's own name and level.
            memberList[0].label.text = ui_info_manager.instance.base_info.name;
            memberList[0].num.text = "Lv." + ui_info_manager.instance.base_info.level.ToString();
        }
    }

    public void button0Click()
    {
        UIMessage.instance.setText(184);
    }

    public void activeOff()
    {
        setActive(false);
    }
}
