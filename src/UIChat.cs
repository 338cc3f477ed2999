/*
 * Runs the chat window: while it is open, sendFunc polls for world chat every 5 seconds, and lines
 * arrive through onGotWorldMessage and onGotTeamMessage. Every line passes through showText, which
 * stores it per channel in channelMessageList, trims each channel to maxLine, and draws it only
 * when that channel is current. Drawn lines use pooled slots, taking own lines from rightobjList
 * and other lines from leftobjList, and are stacked downward by heightpos. A player may send one
 * message per poll, because subClick clears cansay_flg and sendFunc sets it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIChat : MonoBehaviour {
	public static UIChat instance;
	public UIScrollView sysScroll;
	public UIGrid ugrid;
	
	public UIInput chatinput;
	
	private int curChannel = 0;
	public UIMixButton submitbutton;
	
	public List<UIcommSlot> leftobjList = new List<UIcommSlot>();
	public List<UIcommSlot> rightobjList = new List<UIcommSlot>();
	public Dictionary<int,List<ChannelMessage>> channelMessageList= new Dictionary<int,List<ChannelMessage>>();
	public List<UIToggle> buttonList = new List<UIToggle>();
	void Awake () {
		instance = this;
	}
	
	// Use this for initialization
	void Start () {
		setActive(false);
	}
	
	public void setActive(bool flg){
		gameObject.SetActive(flg);
		ui_info_manager.instance.windowNotify(gameObject,flg);
		// Polls right away so the window fills without waiting for the first 5-second tick;
		// closing removes the timer.
		if(flg){
			sendFunc();
			ui_info_manager.instance.addTimeListen(sendFunc,5,true,true);
		}else{
			ui_info_manager.instance.removeTimeListen(sendFunc);
		}
	}
	bool cansay_flg = true;
	//自动给世界发送信息
	public void sendFunc(){
		cansay_flg = true;
		chat.worldchatreq res = new chat.worldchatreq();
		res.roleid = GameInfo.id;
		// curid starts at -1, so the first poll asks from 0; later polls pass the id from the last
		// reply.
		res.chatno = Mathf.Max(0,curid);
		Net.SendRequest(4177,GameInfo.id,res,GameInfo.serverid);
	}
	public void activeOff(){
		setActive(false);
	}
	
	public void subClick(){
		string stext = chatinput.value;
		if(string.IsNullOrEmpty(stext)){
			return;
		}
		// Until the next poll sets cansay_flg again, a second send only shows message 185.
		if(!cansay_flg){
			UIMessage.instance.setText(185);
			return;
		}
		stext = ui_info_manager.instance.filteredText(stext);
		// The line is drawn locally at once with local time, which is why onGotWorldMessage later
		// skips own messages.
		showText(GameInfo.id,curChannel,ui_info_manager.instance.base_info,stext,ui_info_manager.instance.getRealStartTime());
		ui_info_manager.instance.addTimeListen(scrollReset,0.1f,true,false);
		chatinput.value = string.Empty;
		
		chat.chatreq res = new chat.chatreq();
		res.roleid = GameInfo.id;
		res.chatmsg = stext;
		res.chattype = curChannel;
		Net.SendRequest(4175,GameInfo.id,res,GameInfo.serverid);
		cansay_flg =  false;
	}
	private int curid = -1;
	public void onGotWorldMessage(int id,List<chat.gchat> chatmessage){
		bool scroll_flg = false;
		foreach(chat.gchat sc in chatmessage){
			// On the first reply (curid still -1) own messages are shown too, since none were
			// drawn locally yet; after that they are skipped to avoid duplicates.
			if(curid != -1 && sc.baseinfo.roleid == GameInfo.id){
				continue;
			}
			showText(sc.baseinfo.roleid,0,sc.baseinfo,sc.chatmsg,sc.chattime);
			scroll_flg = true;
		}
		
		curid = id;
		if(scroll_flg){
			ui_info_manager.instance.addTimeListen(scrollReset,0.1f,true,false);
		}
	}
	public void onGotTeamMessage(int channel,chat.gchat message){
		showText(message.baseinfo.roleid,channel,message.baseinfo,message.chatmsg,message.chattime);
		ui_info_manager.instance.addTimeListen(scrollReset,0.1f,true,false);
	}
	
	private int maxLine = 35;
	/// <summary>
	/// cms is null for a new line, which gets stored; changeChannel passes the stored entry so it
	/// is redrawn without being stored twice.
	/// </summary>
	public void showText(int id,int channel,login.rolebaseinfo info, string stext,int stime,ChannelMessage cms = null){
		bool flg = id == GameInfo.id;
		if(cms == null){
			cms = new ChannelMessage();
			cms.channelID = channel;
			cms.info = info;
			cms.message =stext;
			cms.uid =id;
			cms.stime =stime;
			if(channelMessageList.ContainsKey(channel)){
				channelMessageList[channel].Add(cms);
				// At 36 stored lines the oldest is dropped, and its slot, if drawn, is hidden and
				// returned to the pool for its side.
				if(channelMessageList[channel].Count > maxLine){
					if(channelMessageList[channel][0].go != null){
						bool occupationright = channelMessageList[channel][0].uid == GameInfo.id;
						if(occupationright){
							rightobjList.Add(channelMessageList[channel][0].go);
						}else{
							leftobjList.Add(channelMessageList[channel][0].go);
						}
						channelMessageList[channel][0].go.gameObject.SetActive(false);
					}
					channelMessageList[channel].RemoveAt(0);
				}
			}else{
				channelMessageList.Add(channel,new List<ChannelMessage>{cms});
			}
		}
		// Lines of other channels are only stored; they are drawn when changeChannel switches to
		// their channel.
		if(curChannel != channel){
			return;
		}
		UIcommSlot aobj;
		if(flg){
			//新建
			if(rightobjList.Count == 1){
				aobj = GameObject.Instantiate(rightobjList[0]) as UIcommSlot;
				aobj.transform.parent = rightobjList[0].transform.parent;
				aobj.transform.localScale = Vector3.one;
			}else{
				aobj = rightobjList[0];
				rightobjList.RemoveAt(0);
			}
		}else{
			if(leftobjList.Count == 1){
				aobj = GameObject.Instantiate(leftobjList[0]) as UIcommSlot;
				aobj.transform.parent = leftobjList[0].transform.parent;
				aobj.transform.localScale = Vector3.one;
			}else{
				aobj = leftobjList[0];
				leftobjList.RemoveAt(0);
			}
		}
		cms.go = aobj;
		string text = info.name;
		if(flg){
			text = "[ffff00]"+text+"[-]";
		}
		aobj.label.text = text;
		aobj.num.text = stext;
		aobj.uplabel.text = info.level.ToString();
		// Bubble width is the text width plus 50, with minwidth as the floor: text 120 wide gives
		// 200, and text 300 wide gives 350.
		int printX = (int)aobj.num.printedSize.x+50;
		int printY = (int)aobj.num.printedSize.y;
		aobj.bk.width = Mathf.Max(minwidth,printX);
		double time = System.Convert.ToDouble(stime);
		// stime counts seconds from 1970-01-01 08:00 local time, so 3600 prints 09:00:00.
		System.DateTime startTime = new System.DateTime(1970,1,1,8,0,0,System.DateTimeKind.Local);
		System.DateTime dt = startTime.AddSeconds(time);
		aobj.bindlabel.text = dt.ToString("HH:mm:ss");
		
		aobj.transform.localPosition = new Vector3(0,heightpos,0);
		// Each line sits lower than the last by 90 plus its text height, e.g. a 20-high text moves
		// heightpos from 0 to -110.
		heightpos -= 90+printY;
		aobj.gameObject.SetActive(true);
	}
	private int heightpos = 0;
	private int minwidth = 200;
	public void scrollReset(){
		sysScroll.ResetPositionToBottom();
	}
	
	public void changeChannel(int channel){
		
		if(channelMessageList.ContainsKey(curChannel)){
			foreach(ChannelMessage cm in channelMessageList[curChannel]){
				// Every drawn slot of the old channel is hidden and returned to its side's pool,
				// and its link is cleared.
				cm.go.gameObject.SetActive(false);
				bool occupationright = cm.uid == GameInfo.id;
				if(occupationright){
					rightobjList.Add(cm.go);
				}else{
					leftobjList.Add(cm.go);
				}
				cm.go = null;
			}
		}
		// Layout restarts at the top, and then the new channel's stored lines are redrawn in
		// order.
		heightpos = 0;
		curChannel = channel;
		if(channelMessageList.ContainsKey(curChannel)){
			foreach(ChannelMessage cm in channelMessageList[curChannel]){
				showText(cm.uid,cm.channelID,cm.info,cm.message,cm.stime,cm);
			}
			ui_info_manager.instance.addTimeListen(scrollReset,0.1f,true,false);
		}
		
	}
	
	public void button0Click(){
		if(!buttonList[0].value){
			return;
		}
		changeChannel(0);
	}
	
	public void button1Click(){
		if(!buttonList[1].value){
			return;
		}
		// The second tab maps to channel 2.
		changeChannel(2);
	}
}

/// <summary>
/// One stored chat line; go is the slot drawing it, or null while the line is not drawn.
/// </summary>
public class ChannelMessage{
	public login.rolebaseinfo info;
	public string message;
	public int uid;
	public int channelID;
	public UIcommSlot go;
	public int stime;
	public string targetname;
	public ChannelMessage(){}
}
