/// <summary>
/// Applies pushed item changes by storing the items, redrawing bag, money and heroes, then scanning
/// the items. The first configured item a hero needs sets equipFlg and stops the scan. Unknown item
/// ids are skipped.
/// </summary>
public class oniteminfonoti : Message<itempackage.iteminfonoti>
{
	  public oniteminfonoti(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	itempackage.iteminfonoti info = (itempackage.iteminfonoti)message;
		Debuger.Log("recv oniteminfonoti");

		ui_info_manager.instance.setItemInfo(info.items,false);
		UIBag.instance.setItemInfo(false);
		UImain.instance.setMoney();
		UIHeros.instance.setHerosInfo();
		foreach (itempackage.giteminfo item in info.items)
		{
			if (ConfigManager.item_dict.ContainsKey(item.itemid))
			{
				bool ret = ui_info_manager.instance.checkHeroNeed(item.itemid);
				if(ret)
				{
					// This handler only ever sets equipFlg to true and never clears it.
					ui_info_manager.instance.equipFlg = true;
					break;
				}
			}
		}
	  }
}
