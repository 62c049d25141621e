/*
 * Runs a scene where the player trades score for phone top-ups. On start it fetches the player's
 * score and the score cost of each tier from the server. A tier button opens a confirm dialog
 * quoting that cost and records the tier, and the confirm button sends the trade request. The
 * server's reply only sets one of three flags; Update checks them each frame, shows the matching
 * message in the info window and hides the dialog. While a dialog or message is open, the
 * colliders under Panel and Exchange are switched off so the screen behind can't be clicked, and
 * the close handlers switch them back on.
 */
using UnityEngine;
using Lantatix;
using Lantatix.Utils;
using Lantatix.Model;
using Pomelo.DotNetClient;
using SimpleJson;
using LitJson;
using System.Text.RegularExpressions;
using System;

namespace Lantatix.Sc0033
{
    //声明类
    public class MallExchange : MonoBehaviour
    {

        /**
         * 操作代理
         */
        private PomeloClient pclient;
        //用户电话
        private string phoneNum;
        //购买的物品类型 1：10元 2：30元 3：50元 4：100元 
        private int goodsType;
        //客户姓名
        private string custName;
        //扣除的积分数
        private int score;

        /// <summary>
        /// Set by the GetData response callback and cleared by Update once the matching message is
        /// shown, so each reply is reported only once.
        /// </summary>
        private bool isSucceed = false;
        private bool isFaild = false;
        private bool notDoudou = false;


        private UILabel tipMsg;
        private string info;
        //弹出窗口
        private GameObject dialogWindow;
        private GameObject buttonSure;
        private GameObject buttonClose;

        /// <summary>
        /// The info window shows one result message at a time, and Update replaces its label text.
        /// </summary>
        private GameObject infoWindow;
        private UILabel infomsg;

        //帮助窗口
        private GameObject smWindow;
        //当前所用玩家积分
        private static int useScoreNum;

        //兑换积分数量
        private int change5;
        private int change10;
        private int change30;
        private int change50;
        private int change100;
        //兑换类型数组
        private int[] typeArray = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        private static string lastLevelName = null;

        /// <summary>
        /// Each window and its label are looked up before the window is hidden, because
        /// GameObject.Find returns only active objects; hiding first would leave the later lookups
        /// null.
        /// </summary>
        private void Start()
        {

            UIButtonSound[] uis = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
            for (int i = 0; i < uis.Length; i++)
            {
                // Button sounds take their volume from the saved soundValue setting, and a saved
                // sound value of 1 turns them off. When the keys are missing, GetFloat and GetInt
                // return 0, which leaves sounds enabled at volume 0.
                uis[i].volume = PlayerPrefs.GetFloat("soundValue");
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    uis[i].enabled = false;
                }
            }

            dialogWindow = GameObject.Find("DiaLogWindow");
            tipMsg = GameObject.Find("msg").GetComponent<UILabel>();
            buttonSure = GameObject.Find("Button_Sure");
            buttonClose = GameObject.Find("Button_Close");
            smWindow = GameObject.Find("SmWindow");
            smWindow.SetActive(false);

            dialogWindow.SetActive(false);

            infoWindow = GameObject.Find("InfoWindow");
            infomsg = GameObject.Find("infoMsg").GetComponent<UILabel>();
            infoWindow.SetActive(false);

            //获取玩家当前拥有积分
            GetUseScore();
        }

        void Update()
        {
            //兑换成功提示
            if (isSucceed)
            {
                // Clearing the flag first makes this block run once per reply. The Panel colliders
                // stay off until closeInfoWindow turns them back on.
                isSucceed = false;
                infoWindow.SetActive(true);
                infomsg.text = "兑换成功！";
                dialogWindow.SetActive(false);
                BoxCollider[] panels = GameObject.Find("Panel").GetComponentsInChildren<BoxCollider>();
                for (int i = 0; i < panels.Length; i++)
                {
                    panels[i].enabled = false;
                }
            }
            //积分不足提示
            if (notDoudou)
            {
                // Raised when the server answers with code 300.
                notDoudou = false;
                infoWindow.SetActive(true);
                infomsg.text = "您的积分不足";
                dialogWindow.SetActive(false);
                BoxCollider[] panels = GameObject.Find("Panel").GetComponentsInChildren<BoxCollider>();
                for (int i = 0; i < panels.Length; i++)
                {
                    panels[i].enabled = false;
                }
            }
            //兑换失败提示
            if (isFaild)
            {
                isFaild = false;
                infoWindow.SetActive(true);
                infomsg.text = "兑换失败，请稍后重试！";
                BoxCollider[] panels = GameObject.Find("Panel").GetComponentsInChildren<BoxCollider>();
                for (int i = 0; i < panels.Length; i++)
                {
                    panels[i].enabled = false;
                }
                dialogWindow.SetActive(false);
            }
            //判断是否点击回退键
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape leaves for the Sc0003 scene whatever window is open.
                OnBackHome();
            }
        }

        //返回主页
        void OnBackHome()
        {
            Application.LoadLevel("Sc0003");
        }

        //查看帮助
        void OnGoHelp()
        {
            smWindow.SetActive(true);

        }

        //关闭帮助窗口
        void closeWindow()
        {
            smWindow.SetActive(false);
        }
        //转到充值
        void OnRecharge()
        {
            Debuger.Log("cccccccccc OnRecharge");
        }

        //兑换提示关闭按钮
        void OnHideDialog()
        {
            Debuger.Log("aaaa OnHideDialog");
            // Cancelling undoes what the tier button did: the Panel colliders are enabled again,
            // and ExchangeIsEndabled(1) does the same for the Exchange colliders. goodsType keeps
            // the last tier chosen.
            dialogWindow.SetActive(false);
            BoxCollider[] panels = GameObject.Find("Panel").GetComponentsInChildren<BoxCollider>();
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i].enabled = true;
            }
            ExchangeIsEndabled(1);
        }

        //信息提示关闭按钮
        void closeInfoWindow()
        {
            // Only the Panel colliders are re-enabled here; the Exchange colliders are left as
            // they are.
            infoWindow.SetActive(false);
            BoxCollider[] panels = GameObject.Find("Panel").GetComponentsInChildren<BoxCollider>();
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i].enabled = true;
            }
        }

        //判断是否是手机号
        private bool IsPhoneNumber(string phonenumber)
        {
            // The pattern needs one or more 1s, then one or more of 3, 4, 5, 8 or a comma, then
            // nine digits, and it has no end anchor. For 13812345678 the 1 and 3 match and
            // 812345678 fills the nine digits. A longer string with that prefix also matches.
            return Regex.IsMatch(phonenumber, @"^[1]+[3,4,5,8]+\d{9}");
        }

        //确定兑换
        void OnSureChange()
        {
            //执行兑换
            GetData();
        }

        //兑换
        private void GetData()
        {
            // An exception while getting the client or sending is caught and ignored. In that case
            // no flag is set and the dialog stays open.
            try
            {
                // The request carries only the tier number and the player id. The reply reports
                // the score that is left.
                pclient = PomeloClientUtils.getPclient();
                JsonObject jo = new JsonObject();
                jo.Add("goodsType", goodsType);
                jo.Add("playerId", AppData.playerId);

                pclient.request("area.custHandler.buyPhoneFees", jo,
                    data =>
                    {

                        string json = data.ToString();
                        Debuger.Log(json);
                        //读取Json字符串
                        JsonData jd = LitJson.JsonMapper.ToObject(json);
                        // Code.OK stores the remaining score from the score field, so the next
                        // dialog quotes it. Code 300 means there is not enough score, and any
                        // other code is shown as a failure.
                        if ((int)jd["code"] == Code.OK)
                        {
                            info = (string)jd["info"];
                            //兑换成功后剩余的积分
                            useScoreNum = (int)jd["score"];
                            isSucceed = true;
                        }
                        else if ((int)jd["code"] == 300)
                        {
                            notDoudou = true;
                        }
                        else
                        {
                            isFaild = true;
                        }

                    }
                    );
            }
            catch (System.Exception)
            {

            }

        }


        /// <summary>
        /// 获取用户信息
        /// </summary>
        private void GetUseScore()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject jo = new JsonObject();
                jo.Add("playerId", AppData.playerId);

                pclient.request("area.custHandler.getPlayerScore", jo,
                    data =>
                    {

                        string json = data.ToString();
                        Debuger.Log(Code.OK + json);
                        //读取Json字符串
                        JsonData jd = LitJson.JsonMapper.ToObject(json);
                        if ((int)jd["code"] == Code.OK)
                        {
                            // The five change fields hold the score cost of each tier quoted by
                            // the tier buttons. They stay 0 until this reply arrives.
                            useScoreNum = (int)jd["userScore"];
                            change5 = (int)jd["change5"];
                            change10 = (int)jd["change10"];
                            change30 = (int)jd["change30"];
                            change50 = (int)jd["change50"];
                            change100 = (int)jd["change100"];
                        }

                    }
                    );
            }
            catch (System.Exception)
            {
            }
        }

        //信息提示
        private void WindowObegain(string monery)
        {
            // The dialog is activated before tipTitle is looked up, since Find skips inactive
            // objects. With useScoreNum 200 and a cost of 50, the text quotes 200 as current score
            // and 50 as the cost.
            dialogWindow.SetActive(true);
            GameObject.Find("tipTitle").GetComponent<UILabel>().text = "您当前有" + useScoreNum + "积分，可使用" + monery + "积分兑换本礼物！\r\n兑换成功后系统会在3个工作日内为您账号关联的注册手机充值！\r\nTel：0000-0000000";
            tipMsg.text = string.Empty;
            BoxCollider[] panels = GameObject.Find("Panel").GetComponentsInChildren<BoxCollider>();
            for (int i = 0; i < panels.Length; i++)
            {
                panels[i].enabled = false;
            }
        }

        private void ExchangeIsEndabled(int isEnabled)
        {
            // Any value other than 1 disables the colliders. Tier buttons pass 0 and the cancel
            // handler passes 1.
            BoxCollider[] panels = GameObject.Find("Exchange").GetComponentsInChildren<BoxCollider>();
            for (int i = 0; i < panels.Length; i++)
            {
                if (isEnabled == 1)
                {
                    panels[i].enabled = true;
                }
                else
                {
                    panels[i].enabled = false;
                }
            }
        }
        /// <summary>
        /// 兑换
        /// </summary>
        void OnClickExChange2()
        {
            // Each tier button quotes its cost and records the goodsType that GetData sends.
            // ExChange1 uses change5 with type 5, and ExChange2 to ExChange5 use change10,
            // change30, change50 and change100 with types 1 to 4. Disabling the Exchange colliders
            // stops a second tier being picked while the dialog is open.
            WindowObegain(change10.ToString());
            goodsType = 1;
            ExchangeIsEndabled(0);
        }

        void OnClickExChange3()
        {
            WindowObegain(change30.ToString());
            goodsType = 2;
            ExchangeIsEndabled(0);
        }
        void OnClickExChange4()
        {
            WindowObegain(change50.ToString());
            goodsType = 3;
            ExchangeIsEndabled(0);
        }
        void OnClickExChange5()
        {
            WindowObegain(change100.ToString());
            goodsType = 4;
            ExchangeIsEndabled(0);
        }
        void OnClickExChange1()
        {
            WindowObegain(change5.ToString());
            goodsType = 5;
            ExchangeIsEndabled(0);
        }
    }
}
