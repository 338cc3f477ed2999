/*
 * Waiting overlay. Awake registers OnReceiveMessage with MessageDispatcher, so any received
 * message hides it, and Update animates trailing dots on its caption.
 */
using UnityEngine;
using net.server;

public class UIConnect : MonoBehaviour {

    public static UIConnect instance;
	
    public UILabel namelabel;
    private string sst = string.Empty;
    public UISprite bk;

    void Awake()
    {
        instance = this;
        MessageDispatcher.OnReceiveMessageCallback = OnReceiveMessage;
        this.setActive(false);
    }

    void Start()
    {
    }


    public void setActive(bool flg, bool delay = false)
    {
        this.gameObject.SetActive(flg);
        if (flg)
        {
            if (delay)
            {
                namelabel.enabled = false;
                bk.enabled = false;
                // With delay, the caption and background stay hidden until ui_info_manager calls
                // show after a wait of 1, so brief waits show nothing.
                ui_info_manager.instance.addTimeListen(show, 1, true);
            }
            else
            {
                show();
            }
        }
        else
        {
            // Dropping the pending listener keeps a delayed show from revealing the overlay after
            // it was hidden.
            ui_info_manager.instance.removeTimeListen(show);
        }
    }

    void show()
    {
        namelabel.text = ui_info_manager.instance.stringList[4];
        namelabel.enabled = true;
        bk.enabled = true;
    }

	void Update () {
		// Every 60 frames one dot is added, and a fourth dot resets the text to none, cycling "",
		// ".", "..", "...".
		if(Time.frameCount%60 == 0){
			sst += ".";
			if(sst.Length>3){
				sst = string.Empty;
			}
			namelabel.text = ui_info_manager.instance.stringList[4]+sst;
		}
	}

	public void OnReceiveMessage(){
		this.setActive(false);
	}
}
