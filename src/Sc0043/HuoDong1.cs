/*
 * Handles the invitation activity page. The SMS share button builds an invitation text from the
 * activity data that MenuButton loaded. The other buttons either open fixed reward dialogs or send
 * one of two requests: claim the invitation reward, or fetch this player's invite records. Each
 * request callback only stores data and sets a flag. Update then fills InitWindows' shared labels
 * and shows the matching dialog, clearing the flag so each result is shown once.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using SimpleJson;
using System;
using Lantatix.Utils;

using Lantatix.Model;
namespace Lantatix.Sc0043
{
    public class HuoDong1 : MonoBehaviour
    {
        private Pomelo.DotNetClient.PomeloClient pclient;
        /// <summary>
        /// Reward amount from the last successful claim, shown by Update.
        /// </summary>
        private int douzi;
        private bool isdouz;
        private bool isnodouzi;
        private string info;
        /// <summary>
        /// Invite records from the most recent getYaoq call. It is replaced with a new list before
        /// each request.
        /// </summary>
        private ArrayList yq;
        private bool isyaoq;
        /// <summary>
        /// usedCount and unusedCount are tallied in Update and reset to 0 by getYaoq just before it
        /// sets isyaoq.
        /// </summary>
        private int usedCount;
        private int unusedCount;
        private bool isyaoq1;
        #region Unity method
        void Awake()
        {
           
        }
        // Use this for initialization
        void Start()
        {
            douzi = 0;
            isdouz = false;
            isnodouzi = false;
            isyaoq = false;
            yq = new ArrayList();

            info = string.Empty;
            isyaoq1 = false;
        }

        // Update is called once per frame
        void Update()
        {
           
            // At most one of the two reward dialogs is shown per frame; a claim result takes
            // precedence over an error text.
            if (isdouz)
            {
                isdouz = false;
                InitWindows.dialogWindow1.SetActive(true);
                InitWindows.tipMsg1.text = "恭喜你获得" + douzi + "豆子";
                isdouz = false;
            }
            else if (isnodouzi)
            {
                InitWindows.dialogWindow1.SetActive(true);
                InitWindows.tipMsg1.text = info;
                isnodouzi = false;
            }
            // Rebuilds the invitee list from yq. Status 1 names appear in default colour, and any
            // other status is wrapped in NGUI colour tags [7B7B7B]…[-] to grey it out. Each name
            // is followed by the "丨" separator.
            if (isyaoq)
            {
                isyaoq = false;
                InitWindows.yaoqing.SetActive(true);
                string inviteeNames = string.Empty;
                 for(int i =0;i<yq.Count;i++){
                     if(((YaoQing)yq[i]).status==1){
                           inviteeNames += ((YaoQing)yq[i]).inviteeNick +"丨";
                           unusedCount++;
                     }else{
                           inviteeNames += "[7B7B7B]"+((YaoQing)yq[i]).inviteeNick +"[-]丨";
                           usedCount ++;
                     }
                 }
				// The legend shows unusedCount/usedCount. For example, two status-1 records and
				// one other give (2/1).
				string winloseStr = "[CE0000]提示：[-]白色[-][050505]未使用，" +
                    "[7B7B7B]灰色[-]已使用" +"[050505]([-][FFFFFF]"+unusedCount+"[-]/"+"[7B7B7B]"+usedCount+"[-][050505])[-]";
				InitWindows.winlose.text=winloseStr;
                InitWindows.yqname.text = inviteeNames;
            }
            else if (isyaoq1)
            {
                // Reached when the request succeeded but returned no records.
                InitWindows.dialogWindow1.SetActive(true);
                info = "您本月还没有邀请";
                InitWindows.tipMsg1.text = info;
                isyaoq1 = false;
            }
        }
        
        #endregion
        #region public method
        void Sms()
        {
			// The SMS text joins a fixed invitation message with hd.url and hd.inviteCode. Both
			// stay null until MenuButton's request has filled them.
			string text="邀请您一起来玩捉鸡麻将游戏，注册用上我的邀请码即可获6万游戏豆！没安装就点:\n"
				+MenuButton.hd.url+
                "\n下载吧！邀请码：" +MenuButton.hd.inviteCode;
            StringUtil.shareBySMS(text);
        }
        void MyYaoqing()
        {
            getYaoq();
			Debuger.Log("MyYaoqing");
        }
        void ShuoMing()
		{
            InitWindows.dialogWindow2.SetActive(true);
			Debuger.Log("ShuoMing");
        }
        void Liwu1()
        {
            getLiwu();
        }
        void Liwu2()
        {
            InitWindows.dialogWindow1.SetActive(true);
            // Liwu2 to Liwu4 only show fixed text for the third, second and first ranking prize.
            // They send no request.
            InitWindows.tipMsg1.text = "本月邀请排行第三名获得\n下月初统一发放";
            Debuger.Log("Liwu2");
        }
        void Liwu3()
        {
            InitWindows.dialogWindow1.SetActive(true);
            InitWindows.tipMsg1.text = "本月邀请排行第二名获得\n下月初统一发放";
            Debuger.Log("Liwu3");
        }
        void Liwu4()
        {
            InitWindows.dialogWindow1.SetActive(true);
            InitWindows.tipMsg1.text = "本月邀请排行第一名获得\n下月初统一发放";
            Debuger.Log("Liwu4");
        }
		void Close(){
            InitWindows.dialogWindow1.SetActive(false);
			Debuger.Log("close");
		}
        void Close1()
        {
            InitWindows.dialogWindow2.SetActive(false);
        }
        void Closeyq()
        {
            InitWindows.yaoqing.SetActive(false);
            Debuger.Log("close");
        }
        #endregion
        #region private method
        /// <summary>
        /// Claims the invitation reward. OK stores inviteDou for the success dialog. Code.FAIL and
        /// any exception put their text in info for the error dialog. Other codes show nothing.
        /// </summary>
        private void getLiwu()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject sendMessage = new JsonObject();
                sendMessage.Add("playerId", AppData.playerId);
                pclient.request("area.custHandler.inviteChange", sendMessage, (data) =>
                {
                    string json = data.ToString();
                    Debuger.Log(json);
					JsonData obj = JsonMapper.ToObject(json);
                    if ((int)obj["code"] == Code.OK)
                    {//兑换成功
                        douzi = (int)obj["inviteDou"];
                        isdouz = true;
                        
                    }
                    else if ((int)obj["code"] == Code.FAIL)
                    {//邀请不满3个
                        info = (string)obj["info"];
                        isnodouzi = true;
                    }
                });
            }
            catch (Exception e)
            {
                info = e.Message;
                isnodouzi = true;
            }
        }
        private void getYaoq()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                // The list is replaced before the request, so records from an earlier call are
                // discarded even if this request fails.
                yq = new ArrayList();
                JsonObject sendMessage = new JsonObject();
                sendMessage.Add("playerId", AppData.playerId);
                pclient.request("area.custHandler.getInviteRecord", sendMessage, (data) =>
                {
                    string json = data.ToString();
                    Debuger.Log(json);
                    JsonData obj = JsonMapper.ToObject(json);
                    if ((int)obj["code"] == Code.OK)
                    {

                        JsonData inviteRecord = obj["inviteRecords"];
                        // The counters are reset only when records exist. The empty case goes to
                        // the "no invitations this month" dialog instead.
                        if (inviteRecord.Count > 0)
                        {
                            for (int i = 0; i < inviteRecord.Count; i++)
                            {
                                YaoQing yaoq1 = new YaoQing();
                                yaoq1.inviteeNick = (string)inviteRecord[i]["inviteeNick"];
                                yaoq1.status = (int)inviteRecord[i]["status"];
                                yq.Add(yaoq1);
                            }
							unusedCount=0;
							usedCount=0;
                            isyaoq = true;
                        }
                        else
                        {
                            isyaoq1 = true;
                        }

                    }
                });
            }
            catch (Exception e)
            {
                info = e.Message;
                isnodouzi = true;
            }
        }
        #endregion
    }
}
