/*
 * Drives a shop screen with three tabs: recharge, prop purchase with beans, and score exchange.
 * Awake picks the starting tab from the static menuType, and Start asks the server for prop prices
 * to match the local prop descriptions. Each server call goes through the shared Pomelo client
 * with a callback that only writes fields and flags. Update polls those flags to show result text,
 * mark the price list ready, or load scene Sc0361 once a trade number arrives. A purchase or
 * exchange takes two clicks: a button opens the confirm window and stores the choice in propId or
 * scoreType, then SureBuy sends it for the current tab.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using SimpleJson;
using Pomelo.DotNetClient;
using System.Collections.Generic;
using System;
using Lantatix.Utils;
using Lantatix.Model;
using Lantatix.Sc0361;
namespace Lantatix.Sc0036
{
    public class OnlineMall : MonoBehaviour
    {
        /// <summary>
        /// Static, so the last chosen tab survives reloading this scene and Awake opens it again: 1
        /// is recharge, 2 is buy, and any other value is score.
        /// </summary>
        public static int menuType = 1;
        PomeloClient pclient;

        private int serverCode = -1;//请求服务器返回结果
        /// <summary>
        /// Prices from the initProp reply, appended in server order; PubBuy reads it at the same
        /// position as propList, so the two lists must line up.
        /// </summary>
        private List<Prop> backList = new List<Prop>();
        /// <summary>
        /// Local prop config read in Awake; it supplies the descriptions shown in the buy confirm
        /// text.
        /// </summary>
        private ArrayList propList = new ArrayList();
        /// <summary>
        /// Info text from the last buy or exchange reply, which Update shows through meg.
        /// </summary>
        private string dataMsg = string.Empty;//服务器通信过程中的提示信息
        /// <summary>
        /// 本地化充值按钮对象
        /// </summary>
        GameObject contentBuy;
        /// <summary>
        /// The three tab roots; Awake and each tab handler leave exactly one of them active.
        /// </summary>
        GameObject contentOnline;
        GameObject contentScore;
        /// <summary>
        /// ButtonClose is shown together with the confirm button; ButtonClose2 replaces both once a
        /// result message is shown.
        /// </summary>
        GameObject buttonClose1;
        GameObject buttonClose2;

        GameObject panelWindow;
        UILabel tipMsg;
        GameObject panelSm;
        GameObject buttonSureBuy;
        /// <summary>
        /// 充值金额类型,默认是6元
        /// </summary>
        int rechargeType;
        /// <summary>
        /// 充值号码
        /// </summary>
        string phoneNum;
        /// <summary>
        /// 是否获取商品价格数据
        /// </summary>
        private bool isIni = false;

        /// <summary>
        /// 道具数据列表
        /// </summary>
        private ArrayList propL;

        /// <summary>
        /// 道具ID
        /// </summary>
        private int propId;
        /// <summary>
        /// 是否获取数据
        /// </summary>
        bool isLoadData = false;

        /// <summary>
        /// 复选框
        /// </summary>
        GameObject checkbox1;
        GameObject checkbox2;
        GameObject checkbox3;

        /// <summary>
        /// Set by the buy and exchange callbacks whatever the reply code; Update clears it and
        /// switches the window to result mode.
        /// </summary>
        bool dataSucceed = false;

        /// <summary>
        /// 兑换类型（豆豆购买、消费兑换）
        /// </summary>
        private static int scoreType;

        void Awake()
        {
            contentBuy = GameObject.Find("ContentBuy");
            contentOnline = GameObject.Find("ContentOnline");
            contentScore = GameObject.Find("ContentScore");
            panelWindow = GameObject.Find("PanelWindow");
            panelSm = GameObject.Find("PanelSm");
            buttonSureBuy = GameObject.Find("ButtonSureBuy");
            tipMsg = GameObject.Find("tipMsg").GetComponent<UILabel>();
            // The label named dataMsg is kept in meg; tipMsg holds the question and meg holds the
            // server answer, and the code enables one while disabling the other.
            meg = GameObject.Find("dataMsg").GetComponent<UILabel>();
            checkbox1 = GameObject.Find("mCheckbox1");
            checkbox2 = GameObject.Find("mCheckbox2");
            checkbox3 = GameObject.Find("mCheckbox3");
            buttonClose1 = GameObject.Find("ButtonClose");
            buttonClose2 = GameObject.Find("ButtonClose2");
            buttonClose2.SetActive(false);
            if (menuType == 1)//在线充值
            {
                contentOnline.SetActive(true);
                contentBuy.SetActive(false);
                contentScore.SetActive(false);
                checkbox1.GetComponent<UICheckbox>().startsChecked = true;
            }
            else if (menuType == 2)//道具购买
            {
                contentOnline.SetActive(false);
                contentBuy.SetActive(true);
                contentScore.SetActive(false);
                checkbox2.GetComponent<UICheckbox>().startsChecked = true;
            }
            else//积分兑换
            {
                contentScore.SetActive(true);
                contentOnline.SetActive(false);
                contentBuy.SetActive(false);
                checkbox3.GetComponent<UICheckbox>().startsChecked = true;
            }
            //读取配置文本道具信息
            propList = InitDataUtil.readProp();
            // Indexing element 0 needs readProp to return at least one entry; an empty config list
            // makes this line throw.
            Debuger.Log("------------" + ((Prop)propList[0]).desc);

        }

        // Use this for initialization
        void Start()
        {


            // A stored sound value of 1 turns every button sound under Anchor off; any other
            // value, including an unset key that reads as 0, turns them on.
            UIButtonSound[] buttonSound = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
            for (int i = 0; i < buttonSound.Length; i++)
            {
                buttonSound[i].volume = PlayerPrefs.GetFloat("soundValue");
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    buttonSound[i].enabled = false;
                }
                else
                {
                    buttonSound[i].enabled = true;
                }
            }

            // Defaults used before any recharge button is pressed; each OnChongzhi handler
            // overwrites both.
            rechargeType = 1;
            phoneNum = "10000000001";
            propL = InitDataUtil.readProp();
            // Both popups start hidden; onScore and PubBuy open panelWindow, and OnHelp toggles
            // panelSm.
            panelWindow.SetActive(false);
            panelSm.SetActive(false);
            // Prices are requested only here, once per scene load, so backList is filled by this
            // one call.
            GetPropPrice();
        }

        // Update is called once per frame
        void Update()
        {
            // Runs once per finished buy or exchange reply: it hides the question, shows the
            // server's info text and leaves only the second close button visible.
            if (dataSucceed)
            {
                dataSucceed = false;
                tipMsg.enabled = false;
                meg.enabled = true;
                meg.text = dataMsg;
                buttonSureBuy.SetActive(false);
                buttonClose1.SetActive(false);
                buttonClose2.SetActive(true);
            }
            // Price-ready handling waits for the buy tab; on another tab the flag stays set and is
            // handled once menuType becomes 2.
            if (isLoadData&&menuType==2)
            {
                IniPropList();
                isLoadData = false;
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.LoadLevel("Sc0003");
            }
            // A trade number arrived from getOutTradeNo; the current scene name is saved in
            // AppData.sceneName before Sc0361 is loaded.
            if (isGetTradeNo)
            {
                isGetTradeNo = false;
                AppData.sceneName = Application.loadedLevelName;
                Application.LoadLevel("Sc0361");
            }
        }

        /// <summary>
        /// 初始化道具列表
        /// </summary>
        void IniPropList()
        {
            // isIni turns true only once prices exist; with an empty backList it stays false, so
            // OnMenuBuy tries again on the next visit.
            if (backList.Count > 0)
            {
                isIni = true;
            }
        }

       
        #region 按钮OnClick事件处理
        /// <summary>
        /// OnClick事件——在线充值标签按钮点击回调函数
        /// </summary>
        void OnMenuRecharge()
        {
            contentOnline.SetActive(true);
            contentBuy.SetActive(false);
            contentScore.SetActive(false);
            menuType = 1;
        }
        /// <summary>
        /// OnClick事件——豆豆购买标签按钮点击回调函数
        /// </summary>
        void OnMenuBuy()
        {
            contentOnline.SetActive(false);
            contentBuy.SetActive(true);
            contentScore.SetActive(false);
            if (isIni == false)//是否已经获取数据，如果没有则获取数据
            {
                IniPropList();
            }
            menuType = 2;
        }
        /// <summary>
        /// OnClick事件——积分兑换标签按钮点击回调函数
        /// </summary>
        void OnMenuScore()
        {
            contentOnline.SetActive(false);
            contentBuy.SetActive(false);
            contentScore.SetActive(true);
            menuType = 3;
        }
        /// <summary>
        /// OnClick事件——返回按钮点击回调函数
        /// </summary>
        void OnGoHome()
        {
            Application.LoadLevel("Sc0003");
        }
        /// <summary>
        /// OnClick事件——说明按钮点击回调函数
        /// </summary>
        void OnHelp()
        {
            if (panelSm.activeSelf)
            {
                panelSm.SetActive(false);
            }
            else
            {
                panelSm.SetActive(true);
            }
            Debuger.Log("OnHelp");
        }
        /// <summary>
        /// OnClick事件——充值金额6元按钮点击回调函数
        /// </summary>
        void OnChongzhi1()
        {
            // Recharge buttons map as button 1 to index 0 and type 1, up to button 4 to index 3
            // and type 4; the type is what getOutTradeNo sends.
            rechargeType = 1;
            phoneNum = "10000000002";
            index = 0;
            getOutTradeNo(1);
        }

        /// <summary>
        /// OnClick事件——充值金额30元按钮点击回调函数
        /// </summary>
        void OnChongzhi2()
        {
            rechargeType = 2;
            phoneNum = "10000000002";
            index = 1;
            getOutTradeNo(2);
        }

        /// <summary>
        /// OnClick事件——充值金额60元按钮点击回调函数
        /// </summary>
        void OnChongzhi3()
        {
            rechargeType = 3;
            phoneNum = "10000000002";
            index = 2;
            getOutTradeNo(3);
        }

        /// <summary>
        /// OnClick事件——充值金额300元按钮点击回调函数
        /// </summary>
        void OnChongzhi4()
        {
            rechargeType = 4;
            phoneNum = "10000000002";
            index = 3;
            getOutTradeNo(4);
        }

        /// <summary>
        /// OnClick事件——确定按钮点击回调函数 
        /// </summary>
        void SureBuy()
        {
            // The recharge tab has no confirm step, so SureBuy does nothing when menuType is 1.
            if (menuType == 2)//购买道具
            {
                BuySever();
            }
            else if (menuType == 3)//兑换积分
            {
                exchangeScore();
            }
        }
        /// <summary>
        /// OnClick事件——积分兑换窗口
        /// </summary>
        void onScore(GameObject obj)
        {
            // Opening any confirm window restores question mode: the confirm button and first
            // close button are shown, tipMsg is on and meg is off.
            panelWindow.SetActive(true);
            buttonSureBuy.SetActive(true);
            buttonClose1.SetActive(true);
            buttonClose2.SetActive(false);
            tipMsg.enabled = true;
            meg.enabled = false;
            // A name other than ButtonScore1 to ButtonScore4 opens the window with the previous
            // text and scoreType unchanged. Example: ButtonScore3 sets scoreType 3, so confirming
            // sends exchangeType 3.
            if (obj.name == "ButtonScore1")//消耗6万豆豆
            {
                tipMsg.text = "您需要消耗6万豆豆，是否兑换？";
                scoreType = 1;
            }
            else if (obj.name == "ButtonScore2")//消耗20万豆豆
            {
                tipMsg.text = "您需要消耗20万豆豆，是否兑换？";
                scoreType = 2;
            }
            else if (obj.name == "ButtonScore3")//消耗36万豆豆
            {
                tipMsg.text = "您需要消耗36万豆豆，是否兑换？";
                scoreType = 3;
            }
            else if (obj.name == "ButtonScore4")//消耗108万豆豆
            {
                tipMsg.text = "您需要消耗108万豆豆，是否兑换？";
                scoreType = 4;
            }
        }

        private void PubBuy(int pid)
        {
            try
            {
                tipMsg.enabled = true;
                meg.enabled = false;
                // pid is 1-based, while propList and backList are 0-based, so OnBuy3 reads index 2
                // in both. The description comes from the local config list and the price from the
                // server list, so both must have the same order and at least pid entries. If the
                // prices have not arrived, the exception is swallowed before the window opens, so
                // no confirm shows the old text and propId.
                tipMsg.text = ((Prop)propList[pid - 1]).desc + "您需要消耗" + backList[pid - 1].propNum + "豆豆，是否购买？";
                // propId keeps the 1-based number and BuySever sends it as is, so OnBuy3 sends
                // propId 3.
                propId = pid;
                panelWindow.SetActive(true);
                buttonSureBuy.SetActive(true);
                buttonClose1.SetActive(true);
                buttonClose2.SetActive(false);
                Debuger.Log("OnBuy" + pid);
            }
            catch (System.Exception ex)
            {

            }
        }

        /// <summary>
        /// The eight buy buttons pass their own position, 1 to 8, to PubBuy.
        /// </summary>
        void OnBuy1()
        {
            PubBuy(1);
        }

        void OnBuy2()
        {
            PubBuy(2);
        }
        void OnBuy3()
        {
            PubBuy(3);
        }
        void OnBuy4()
        {
            PubBuy(4);
        }
        void OnBuy5()
        {
            PubBuy(5);
        }
        void OnBuy6()
        {
            PubBuy(6);
        }
        void OnBuy7()
        {
            PubBuy(7);
        }
        void OnBuy8()
        {
            PubBuy(8);
        }

        #endregion
        void onClosePanelWindow()
        {
            panelWindow.SetActive(false);
        }
        /// <summary>
        /// Only 1 enables the buy tab colliders and any other value disables them; sprites are
        /// reset to white in either case.
        /// </summary>
        void ExchangeIsEndabled(int isEnabled)
        {
            BoxCollider[] boxArr = GameObject.Find("ContentBuy").GetComponentsInChildren<BoxCollider>();
            for (int i = 0; i < boxArr.Length; i++)
            {
                if (isEnabled == 1)
                {
                    boxArr[i].enabled = true;
                }
                else
                {
                    boxArr[i].enabled = false;
                }
            }
            UISprite[] uiArr = GameObject.Find("ContentBuy").GetComponentsInChildren<UISprite>();
            for (int i = 0; i < uiArr.Length; i++)
            {
                uiArr[i].color = Color.white;
            }
        }
        /// <summary>
        /// 充值接口
        /// </summary>
        private void rechargeSever()
        {
            try
            {
                // Each request fetches the shared client from PomeloClientUtils instead of keeping
                // one from Start.
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("rechargeType", rechargeType);
                msg.Add("phoneNum", phoneNum);
                msg.Add("playerId", AppData.playerId);
                pclient.request("area.custHandler.recharge", msg, data =>
                {
                    string jsonStr = data.ToString();
                    Debuger.Log(jsonStr);
                    JsonData jd = JsonMapper.ToObject(jsonStr);
                    // A non-OK reply is ignored; on OK the bean count from douNum replaces
                    // AppData.beans.
                    if ((int)jd["code"] == Code.OK)
                    {
                        AppData.beans = (int)jd["douNum"];
                    }
                });
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// 构造支付产品订单信息
        /// </summary>
        /// <param name="index"></param>
        /// <param name="tradeNo"></param>
        /// <param name="callbackUrl"></param>
        private string createOrderInfo(int index, string tradeNo, string callbackUrl)
        {
            string orderInfo = string.Empty;
            // An empty trade number gives an empty string, which BuyJinBi treats as a bad order.
            if (tradeNo != string.Empty)
            {
                Items items = new Items();
                items = InitDataUtil.getItemsInfo(index);
                // Each field is written as key="value" and the fields are joined with &; for
                // example, trade number T1 and callback U give out_trade_no="T1" and
                // notify_url="U" in the string.
                orderInfo = "partner=" + "\"" + "YOUR_ALIPAY_PARTNER_ID" + "\"";
                orderInfo += "&";
                orderInfo += "seller=" + "\"" + "YOUR_ALIPAY_PARTNER_ID" + "\"";
                orderInfo += "&";
                orderInfo += "out_trade_no=" + "\"" + tradeNo + "\"";
                orderInfo += "&";
                orderInfo += "subject=" + "\"" + items.subject + "\"";
                orderInfo += "&";
                orderInfo += "body=" + "\"" + items.body + "\"";
                orderInfo += "&";
                orderInfo += "total_fee=" + "\"" + items.price + "\"";
                orderInfo += "&";
                orderInfo += "notify_url=" + "\"" + callbackUrl + "\"";
            }
            return orderInfo;
        }

        /// <summary>
        /// 获取商户网站唯一订单号，以及 支付宝 服务器通知商家服务器支付结果调用的url
        /// </summary>
        /// <param name="type"></param>
        private void getOutTradeNo(int type)
        {
            Debuger.Log("====trade no====");
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("type", type);
                msg.Add("playerId", AppData.playerId);
                pclient.request("area.payHandler.getOutTradeNo", msg, data =>
                {
                    string jsonStr = data.ToString();
                    JsonData jd = JsonMapper.ToObject(jsonStr);
                    Debuger.Log("jsonStr: " + jsonStr);
                    if ((int)jd["code"] == Code.OK)
                    {
                        // On OK the trade number, callback URL and type go into the Recharge
                        // statics from the Sc0361 namespace, and isGetTradeNo makes Update load
                        // that scene; a non-OK reply leaves the screen as it is.
                        Recharge.tradeNo = (string)jd["out_trade_no"];
                        Recharge.callbackUrl = (string)jd["callUrl"];
                        Recharge.type = type;
                        isGetTradeNo = true;
                    }
                });
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// 购买金币
        /// </summary>
        /// <param name="index"></param>
        private void BuyJinBi(int index)
        {
            // The order is built from this class's tradeNo and callbackUrl fields, not from the
            // Recharge statics.
            orderInfo = createOrderInfo(index, tradeNo, callbackUrl);
            Debuger.Log("=======Start=======" + orderInfo);

            // The scene load is requested before the payment call, and both are skipped with a log
            // line when the order string is empty.
            if (orderInfo != string.Empty)
            {
                AppData.sceneName = Application.loadedLevelName;
                Application.LoadLevel("Sc0361");
            }
            else
            {
                Debuger.Log("订单信息有误");
            }
            if (orderInfo != string.Empty)
            {
                StringUtil.BuyByAlipay(orderInfo);
            }
            else
            {
                Debuger.Log("订单信息有误");
            }

        }
        /// <summary>
        /// 更新金币
        /// </summary>
        /// <param name="flag"></param>
        private void updateJinBi(string flag)
        {
            try
            {
                // Only the exact string yes counts as success; anything else, including null, just
                // logs a failure.
                if (flag == "yes")//充值成功
                {
                    Debuger.Log("充值成功...");
                    pclient = PomeloClientUtils.getPclient();
                    JsonObject msg = new JsonObject();
                    msg.Add("outTradeNo", tradeNo);
                    msg.Add("playerId", AppData.playerId);
                    pclient.request("area.payHandler.getRecgInfo", msg, data =>
                    {
                        string jsonStr = data.ToString();
                        JsonData jd = JsonMapper.ToObject(jsonStr);
                        Debuger.Log("jsonStr: " + jsonStr);
                        if ((int)jd["code"] == Code.OK)
                        {
                            // On OK, jinbi gets the added amount from addDouNum, doudou gets the
                            // new total from douNum, and isUpdate is raised.
                            jinbi = (int)jd["addDouNum"];
                            doudou = (int)jd["douNum"];
                            isUpdate = true;
                        }
                    });
                }
                else//充值失败
                {
                    Debuger.Log("充值失败...");
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// 购买道具
        /// </summary>
        private void BuySever()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("propId", propId);
                msg.Add("playerId", AppData.playerId);
                print("===---===--==" + propId);
                // The info text is shown whatever the reply code, so the server message alone
                // tells the player whether the purchase went through.
                pclient.request("area.custHandler.buyProp", msg, data =>
                {
                    string jsonStr = data.ToString();
                    Debuger.Log(jsonStr);
                    JsonData jd = JsonMapper.ToObject(jsonStr);
                    dataMsg = (string)jd["info"];
                    dataSucceed = true;
                });
            }
            catch (Exception ex)
            {
            }


        }
        /// <summary>
        /// 初始化获取道具价格
        /// </summary>
        private void GetPropPrice()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                // The request is sent with no parameters; the reply carries propData as an array
                // of objects, each with id and value.
                pclient.request("area.custHandler.initProp", msg, data =>
                {
                    string jsonStr = data.ToString();
                    Debuger.Log(jsonStr);
                    JsonData jd = JsonMapper.ToObject(jsonStr);
                    if ((int)jd["code"] == Code.OK)
                    {
                        JsonData propData = jd["propData"];
                        if (propData != null)
                        {
                            int id = 0;
                            int value = 0;
                            Prop prop = new Prop();
                            for (int i = 0; i < propData.Count; i++)
                            {
                                // Each entry is parsed again from its own JSON text before id and
                                // value are read, and one Prop per entry is appended to backList.
                                JsonData item = JsonMapper.ToObject(propData[i].ToJson());
                                id = (int)item["id"];
                                value = (int)item["value"];
                                prop = new Prop(id, value);
                                backList.Add(prop);
                            }
                            // This is set even when propData is empty; in that case IniPropList
                            // leaves isIni false.
                            isLoadData = true;
                        }

                    }
                });
            }
            catch (Exception ex)
            {
            }


        }

        /// <summary>
        /// 兑换积分
        /// </summary>
        private void exchangeScore()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                // The 1 to 4 stored by onScore is sent as exchangeType.
                msg.Add("exchangeType", scoreType);
                msg.Add("playerId", AppData.playerId);
                pclient.request("area.custHandler.exchangeScore", msg, data =>
                {
                    string jsonStr = data.ToString();
                    Debuger.Log(jsonStr);
                    JsonData jd = JsonMapper.ToObject(jsonStr);
                    // As with buying, the info text is shown for any reply code.
                    dataMsg = (string)jd["info"];
                    dataSucceed = true;
                    if ((int)jd["code"] == Code.OK)
                    {
                        int gold = (int)jd["gold"];
                        int score = (int)jd["score"];
                        int useScore = (int)jd["useScore"];
                    }
                });
            }
            catch (Exception ex)
            {
               
            }
        }
        /// <summary>
        /// Set to 0 through 3 by the recharge buttons.
        /// </summary>
        private int index = -1;
        /// <summary>
        /// Read by BuyJinBi and updateJinBi; an empty value makes createOrderInfo return an empty
        /// order.
        /// </summary>
        private string tradeNo = string.Empty;
        private string callbackUrl = string.Empty;
        /// <summary>
        /// 接收跳转标记
        /// </summary>
        private bool isGetTradeNo = false;

        UILabel meg;

        /// <summary>
        /// The last order string built by BuyJinBi.
        /// </summary>
        string orderInfo;

        /// <summary>
        /// Public statics written by updateJinBi's callback: the beans added and the new total.
        /// </summary>
        public static int jinbi;

        public static int doudou;

        /// <summary>
        /// Raised by updateJinBi; nothing in this class resets it.
        /// </summary>
        public static bool isUpdate;

    }
}
