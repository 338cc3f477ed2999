/// <summary>
/// Handles a stage sweep reply. Success updates the stage's pass times with the returned count and
/// opens the hidden stage window when the reply triggers one. It then hands the sweep prizes to the
/// team UI; errors only log and show text.
/// </summary>
public class onswapfubenresp : Message<fuben.swapfubenresp>
{
	  public onswapfubenresp(){}
	  public override void OnMessage(ProtoBuf.IExtensible message)
	  {
	  	fuben.swapfubenresp info = (fuben.swapfubenresp)message;
		Debuger.Log("recv onswapfubenresp");

		if(info.errorcode != 0)
		{
			Debuger.LogError("recv onswapfubenresp error" + info.errorcode.ToString("X"));
			string errorstr = ConfigFunction.getErrorCode ((int)info.errorcode);
			if(!string.IsNullOrEmpty(errorstr))
			{
				UIMessage.instance.setText(errorstr);
			}
		}
		else
		{
			ui_info_manager.instance.resetFubenPassTime(info.fubenid,info.times);
			if (info.btrrigerhiddenfuben)
			{
				ui_info_manager.instance.hiddenfubenFlg = true;
				UIHiddenWindow.instance.setInfo();
			}
			UITeam.instance.swapPrize(info.swapprizes);
		}
	  }
}
