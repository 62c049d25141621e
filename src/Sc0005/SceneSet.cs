/*
 * Runs the table scene of a four-seat mahjong game in Unity. getAction polls the game server once
 * per second through a Pomelo client and stores each reply in static fields (players, hand,
 * PlayerMJ, OverMj and the CardShow lists) that other scripts in the scene read. getOtherAction,
 * started after the first seat reply, polls emote and chat events in the same way. The request
 * callbacks only record data and raise bool flags; Update checks those flags each frame, does the
 * UI work and clears them, so a reply appears on the frame after it lands. The other methods are
 * handlers for the scene's buttons and panels: ready, exit and replay requests, gifts, friend
 * invites, player profiles, settings, and a top-up flow that runs from trade number to order
 * string to balance refresh.
 */
using LitJson;
using Pomelo.DotNetClient;
using Lantatix.Model;
using Lantatix.Sc0003;
using Lantatix.Sc0009;
using Lantatix.Utils;
using SimpleJson;
using System;
using System.Collections;
using UnityEngine;

namespace Lantatix.Sc0005
{
    /// <summary>
    /// One MonoBehaviour holds all table state. Its public static fields are shared with other
    /// scripts in the scene, and because statics outlive a scene load, Start must put every one of
    /// them back to its initial value whenever Sc0005 is loaded again.
    /// </summary>
    public class SceneSet : MonoBehaviour
    {
        /// <summary>
        /// Each request fetches the client again from PomeloClientUtils, so this field only holds
        /// the client used by the most recent call.
        /// </summary>
        PomeloClient pclient = null;
        GameObject soundButton = null;

        //客户端变量
        public static int curActId = 0;//当前提示id
        /// <summary>
        /// Raised by the againPlay callback. Update clears it and reloads Sc0005, which runs Start
        /// again and resets the round.
        /// </summary>
        private bool isagainPlay = false;//是否重新开始
        /// <summary>
        /// Raised by exitButton before its request is sent. On the next frame Update restarts the
        /// lobby music if music is on and loads AppData.sceneName, whatever the server answers.
        /// </summary>
        private bool isexit = false;//是否退出
        /// <summary>
        /// Raised by the seat and deal replies in getAction. Update shows the waiting text, clears
        /// the flag and calls PlayerUser once per reply.
        /// </summary>
        private bool isuser = false;//是否是开始请求
        /// <summary>
        /// Seats one to four, built by getPlayer. player1 is drawn as the local user, and player2,
        /// player3 and player4 as the right, top and left seats. An id of 0 means the seat is
        /// empty, and its panel is hidden.
        /// </summary>
        public static AppUser player1 = null;
        public static AppUser player2 = null;
        public static AppUser player3 = null;
        public static AppUser player4 = null;
        /// <summary>
        /// Turn data from the latest accepted deal, turn or snapshot reply. A new object replaces
        /// it each time, so readers always see one complete reply and never a mix of two.
        /// </summary>
        public static PlayerMJ mj = null;
        /// <summary>
        /// Raised by a successful readyOK reply or by a snapshot reply. Update then hides the start
        /// button.
        /// </summary>
        private bool isStart = false;//开始
        public static bool isShowMJ = false;
        /// <summary>
        /// Lets Update hide the Caozuo drop-down only once, on the first frame after isdaMj becomes
        /// true.
        /// </summary>
        private bool isOne = true;
        /// <summary>
        /// Banker seat, taken from the deal reply or the snapshot reply.
        /// </summary>
        public static int ZhuangId = 0;
        public static bool iskaida = false;
        /// <summary>
        /// Round result, filled when the poll returns actionId 9999. getScoreRusult reads its
        /// endScore list by seat column.
        /// </summary>
        public static OverMj omj = null;
        public static bool isend = false;
        /// <summary>
        /// action, cardId and actionLen go out with every getAction poll. Within this class only
        /// Start writes them, setting each to 0.
        /// </summary>
        public static int action = 0;//下发动作
        public static int cardId = 0;//下发Id
        public static int actionLen = 0;//第几次下发提示
        /// <summary>
        /// Copied from the actionLen field of a turn reply or a snapshot reply.
        /// </summary>
        public static int lastactionLen = 0;//返回请求长度
        public static bool istg = false;//是否托管
        public static bool iszjck = false;//是否在战绩查看界面
        /// <summary>
        /// Cursor for the emote and chat poll, which uses the same echo-and-advance scheme as
        /// curActId. The first seat reply seeds it, the first deal resets it to 0, and each Code.OK
        /// reply moves it on.
        /// </summary>
        public static int otherActId = 0;//他人提示Id
        /// <summary>
        /// myActId, otherType and otherAct are sent with every getOtherAction poll. Within this
        /// class only Start and againButton write myActId.
        /// </summary>
        public static int myActId = 0;//我的动作Id
        public static int otherType = 0;
        public static int otherAct = 0;//他人动作
        /// <summary>
        /// Last emote or chat event accepted by getOtherAction: who sent it, its type and its
        /// action.
        /// </summary>
        public static BiaoQLtian bq = null;
        public static bool isbiaoq = false;//是否点击表情
        public static bool isduih = false;//是否点击对话
        /// <summary>
        /// Set to 1 when Liaotian opens the chat panel. Set back to 0 wherever the emote, chat and
        /// common-phrase panels are closed together.
        /// </summary>
        public static int count = 0;
        /// <summary>
        /// Set by the snapshot reply. While true, the exit dialog warns that the system will finish
        /// the hand, trusteeship can be switched on, and Update hides the drop-down once.
        /// </summary>
        public static bool isdaMj = false;//是否正在打牌
        /// <summary>
        /// Raised when getOtherAction accepts an event. Cleared by againButton, Shi and sure before
        /// they send their requests.
        /// </summary>
        public static bool isSend = false;//消息是否返回
        public static int lianZhuang = 0;//是否连庄
        /// <summary>
        /// True while the pre-game countdown runs. Start sets it. It is cleared when player1 is
        /// ready in PlayerUser, when Fou sends ready, when a snapshot arrives, or when the
        /// countdown ends in an exit. While it holds, Escape exits at once.
        /// </summary>
        public static bool iscs;
        //查看信息
        float ti = 0;
        /// <summary>
        /// Id of the player whose profile was last requested. SeversUser sends it, and liwuSevers
        /// uses it as the gift receiver.
        /// </summary>
        int userID = 0;
        string nickname = string.Empty;
        /// <summary>
        /// Profile filled by the getPlayerInfo callback. SeversUser creates a fresh one before each
        /// request, so its gift list does not keep entries from a previous player.
        /// </summary>
        PlayerMessage pm = new PlayerMessage();
        /// <summary>
        /// Raised when a profile reply is stored. Update then opens and fills the profile panel.
        /// </summary>
        bool isPlayerUsers = false;
        //赠送礼物
        bool iszengs = false;
        /// <summary>
        /// Gife entries (id and cnt) for the local player's gift stock, rebuilt by ZengSonglw on
        /// each opening of the gift panel.
        /// </summary>
        ArrayList liwuges = new ArrayList();
        /// <summary>
        /// The four gift handlers set this to 2, 3, 4 or 5 before liwuSevers sends it as propId.
        /// </summary>
        int propId = 0;//四种道具标示
        bool isChenggzs = false;
        /// <summary>
        /// Seat whose profile is open. JiahaoyouButton sends its id, roleId and nickname with the
        /// friend request.
        /// </summary>
        AppUser thisUser = new AppUser();
        //邀请好友
        int type = 0;
        string strInfo = string.Empty;
        /// <summary>
        /// Set from the addFriends reply: 1 for Code.OK, 2 for code 300 and 3 for Code.FAIL. Update
        /// shows the yes and no buttons only when it is 2.
        /// </summary>
        int status = 0;//1，2，没有 3，最大人数
        bool isYaoyu = false;
        /// <summary>
        /// Desk and hall ids from the server, shown in the waiting text and in the result panel.
        /// </summary>
        public static string fangNumber;
        public static string datNumber;
        /// <summary>
        /// deDou value from the server, shown after 底注 (base stake) in the result panel.
        /// </summary>
        public static int datDe = 0;
        /// <summary>
        /// When this value is 10, the sign-in text from Sc0009 is shown and the score labels read
        /// 功勋 instead of 积分.
        /// </summary>
        public static int daTing = 0;
        //赠送礼物提示
        string zsLable = "请选择赠送的礼物";
        bool sbZhengs = false;
        /// <summary>
        /// Raised by a code 400 reply. While it holds, Update shows the disconnect panel every
        /// frame with diaoxInfo, and Escape is ignored.
        /// </summary>
        bool isdiaox = false;
        /// <summary>
        /// Raised by every Set call. After the settings window closes, UpdateMusic copies the sound
        /// slider to the button sounds once and clears it.
        /// </summary>
        bool isSet = false;
        /// <summary>
        /// Lets only the first seat reply seed otherActId and raise isact, so the emote poll is
        /// started once.
        /// </summary>
        bool islit = true;
        /// <summary>
        /// When raised, Update starts getOtherAction on a repeat of 1.2 seconds and clears the
        /// flag.
        /// </summary>
        bool isact = false;
        /// <summary>
        /// Lets only the first deal reply reset otherActId to 0.
        /// </summary>
        bool isactt = true;
        /// <summary>
        /// Task list read again in Start. A seat's honor value n shows the name of entry n - 1, so
        /// honor 1 shows the first entry.
        /// </summary>
        ArrayList al = new ArrayList();
        /// <summary>
        /// enterInfo and enMessage carry a failed againPlay reply's info text to Update, which
        /// shows it in the enterInfo panel.
        /// </summary>
        bool enterInfo = false;
        string enMessage = string.Empty;
        ArrayList ry = new ArrayList();
        //充值用的变量
        string tradeNo = string.Empty;
        string callbackUrl = string.Empty;
        /// <summary>
        /// Raised when a trade number arrives. Update then calls BuyJinBi with the item index saved
        /// by the recharge handler.
        /// </summary>
        private bool isGetTradeNo = false;
        private int index;
        /// <summary>
        /// Raised with the new bean count in doudou after a successful top-up lookup. Update writes
        /// it into the local player's label.
        /// </summary>
        private bool isUpdate = false;
        private int doudou;
        /// <summary>
        /// Gate for Code.OK replies. Once a deal, turn or snapshot reply is stored it becomes
        /// false, and later OK replies, including the 9999 result, are ignored. curActId also stays
        /// put, so the same id is polled again. Within this class only Start sets it back to true.
        /// </summary>
        public static bool overShow = true;
        private int deskNums = 0;
        private int canyu = 0;
        private int yingli = 0;
        private int jiNum = 0;
        private int beishu = 0;
        private string diaoxInfo;
        public static int serCost = 0;//服务费
        /// <summary>
        /// Download address. Start sets a default value, and the seat reply or the snapshot reply
        /// replaces it.
        /// </summary>
        public static string updateUrl;//更新地址
        /// <summary>
        /// Honor ids for the right, top and left seats, filled by SeversUser the first time each
        /// seat's profile is read, and shown as at most six names.
        /// </summary>
        ArrayList rightActive = new ArrayList(), topActive = new ArrayList(), leftActive = new ArrayList();
        /// <summary>
        /// Raised when a snapshot reply with actionId 0 includes the four users. Update then
        /// redraws all seat panels.
        /// </summary>
        private bool isGetUser = false;
        private bool isChuPai=false;

        void Awake()
        {
            // ry is ready before Start runs. The profile panel maps each honor id n to entry n - 1
            // of this list.
            ry = InitDataUtil.readTask();
        }
        // Use this for initialization
        void Start()
        {
            // Every field is reset here, statics included, because a new round reloads this same
            // scene and static values would otherwise carry over from the last round.
            isactt = true;
            isact = false;
            islit = true;
            isSet = false;
            isdiaox = false;
            sbZhengs = false;
            zsLable = "请选择赠送的礼物";
            datNumber = string.Empty;
            daTing = 0;
            fangNumber = string.Empty;
            isYaoyu = false;
            status = 0;
            strInfo = string.Empty;
            type = 0;
            thisUser = new AppUser();
            isChenggzs = false;
            propId = 0;
            liwuges = new ArrayList();
            iszengs = false;
            isPlayerUsers = false;
            pm = new PlayerMessage();
            userID = 0;
            nickname = string.Empty;
            ti = 0;
            isOne = true;
            isdaMj = false;
            iscs = true;
            lianZhuang = 0;
            isSend = false;
            count = 0;
            isduih = false;
            otherActId = 0;
            myActId = 0;
            otherType = 0;
            otherAct = 0;
            isbiaoq = false;
            iszjck = false;
            isStart = false;
            action = 0;
            cardId = 0;
            actionLen = 0;
            lastactionLen = 0;
            isuser = false;
            isexit = false;
            istg = false;
            isagainPlay = false;
            iskaida = false;
            isShowMJ = false;
            enterInfo = false;
            enMessage = string.Empty;
            al = InitDataUtil.readTask();
            // Pauses the lobby audio on entry. The exit paths play it again when the music
            // preference allows.
            WindowShows.Audio.Pause();
            tradeNo = string.Empty;
            callbackUrl = string.Empty;
            isGetTradeNo = false;
            index = 0;
            isUpdate = false;
            deskNums = 0;
            canyu = 0;
            yingli = 0;
            jiNum = 0;
            beishu = 0;
            curActId = 0;
            // Default download address. The seat reply or the snapshot reply overwrites it with
            // the server's value.
            updateUrl = "http://203.0.113.10/mj.apk";
            rightActive = new ArrayList();
            topActive = new ArrayList();
            leftActive = new ArrayList();
            isGetUser = false;
            overShow = true;
            serCost = 0;
            // A stored music value of 1 means music is off, as Check1 writes 1 when its box is
            // checked. Any other value plays the background music at the saved musicValue volume.
            if (PlayerPrefs.GetInt("music") == 1)
            {
                WindowShows.bgmusic.Pause();
            }
            else
            {
                WindowShows.bgmusic.Play();
                WindowShows.bgmusic.volume = PlayerPrefs.GetFloat("musicValue");
            }
            Debuger.Log("sound" + PlayerPrefs.GetInt("sound"));
            // The sound preference follows the same rule. A value of 1 mutes every active
            // AudioSource under TXmusic and disables the click sounds under Anchor. Any other
            // value unmutes them and applies soundValue.
            if (PlayerPrefs.GetInt("sound") == 1)
            {
                AudioSource[] sources = GameObject.Find("TXmusic").GetComponentsInChildren<AudioSource>();
                for (int i = 0; i < sources.Length; i++)
                {
                    sources[i].mute = true;
                }
                UIButtonSound[] us = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
                for (int j = 0; j < us.Length; j++)
                {
                    us[j].enabled = false;
                }
            }
            else
            {
                AudioSource[] sources = GameObject.Find("TXmusic").GetComponentsInChildren<AudioSource>();
                for (int i = 0; i < sources.Length; i++)
                {
                    sources[i].mute = false;
                    sources[i].volume = PlayerPrefs.GetFloat("soundValue");
                }
                UIButtonSound[] us = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
                for (int j = 0; j < us.Length; j++)
                {
                    us[j].enabled = true;
                    us[j].volume = PlayerPrefs.GetFloat("soundValue");
                }
            }
            // Starts the server poll at once and repeats it every second. Unity cancels the repeat
            // when this object is destroyed, for example on the scene loads done by the exit and
            // replay paths.
            InvokeRepeating("getAction", 0.0f, 1.0f);
            WindowShows.time.GetComponent<UILabel>().text = DateTime.Now.ToString("HH:mm");
        }

        // Update is called once per frame
        void Update()
        {
            // isact is raised only once, by the first seat reply. Clearing it right after the
            // InvokeRepeating call stops a second emote poll from being scheduled on the next
            // frame.
            if (isact)
            {
                InvokeRepeating("getOtherAction", 0.0f, 1.2f);
                isact = false;
            }
            // Refreshes the clock every 60 seconds. With ti at 0, the first rewrite happens on the
            // first frame past 60 seconds; ti then becomes that time, and the next rewrite follows
            // about 60 seconds later.
            if (Time.timeSinceLevelLoad > ti + 60)
            {
                WindowShows.time.GetComponent<UILabel>().text = DateTime.Now.ToString("HH:mm");
                ti = Time.timeSinceLevelLoad;
            }
            if (isOne && isdaMj)
            {
                WindowShows.Caozuo.SetActive(false);
                isOne = false;
            }
            if (isStart)
            {
                isStart = false;
                WindowShows.startButtor.SetActive(false);
                // Hall type 10 also shows the sign-in text kept by Sc0009.
                if (daTing == 10)
                {
                    WindowShows.signInfo.enabled = true;
                    WindowShows.signInfo.text = Sc0009.Sc0009.signInfo;
                }
            }
            // Reloading Sc0005 rebuilds the table. Start then resets every static and starts a new
            // poll from curActId 0.
            if (isagainPlay)
            {
                isagainPlay = false;
                isend = false;
                Application.LoadLevel("Sc0005");
            }
            if (enterInfo)
            {
                enterInfo = false;
                WindowShows.enterInfo.SetActive(true);
                // The second UILabel under the panel holds the message. The first is taken to be
                // its title.
                WindowShows.enterInfo.GetComponentsInChildren<UILabel>()[1].text = enMessage;
            }
            if (isexit) //退出
            {
                isexit = false;
                // A music preference of 0 means music is on, so the lobby audio paused in Start is
                // played again before leaving.
                if (PlayerPrefs.GetInt("music") == 0)
                {
                    WindowShows.Audio.Play();
                }
                isend = false;
                isdiaox = false;
                Application.LoadLevel(AppData.sceneName);
            }
            // Waiting screen by MainPanel.model. Model 1 says games against the computer count
            // points but not beans. Model 2 shows the hall number. Model 3 shows hall and desk as
            // hall:desk.
            if (isuser)//如果是开始就开启进入房间等待的界面
            {
                WindowShows.dengdai.SetActive(true);
                switch (MainPanel.model)
                {
                    case 1:
                        WindowShows.dengdai.GetComponent<UILabel>().text = "人机对战不计豆豆，只计积分！";
                        break;
                    case 2:
                        WindowShows.dengdai.GetComponent<UILabel>().text = "正在等待玩家进入\n" + datNumber;
                        break;
                    case 3:
                        WindowShows.dengdai.GetComponent<UILabel>().text = "正在等待玩家进入\n" + datNumber + ":" + fangNumber;
                        break;
                }
                // Once all four seats report isReady 1, the waiting text changes to 正在进入游戏
                // (entering the game).
                if (player1.isReady == 1 && player2.isReady == 1 && player3.isReady == 1 && player4.isReady == 1)
                {
                    WindowShows.dengdai.GetComponent<UILabel>().text = "正在进入游戏";
                }
                WindowShows.tableNum.enabled = true;
                WindowShows.tableNum.text = "当前有" + deskNums + "桌麻将正在进行中...";
                if (daTing == 10)
                {
                    WindowShows.signInfo.enabled = true;
                    WindowShows.signInfo.text = Sc0009.Sc0009.signInfo;
                }
                // Only model 3 opens the SMS panel.
                if (MainPanel.model == 3)
                {
                    WindowShows.SMS.SetActive(true);
                }
                // The flag is cleared before PlayerUser runs, so each seat reply redraws the seats
                // once.
                isuser = false;
                PlayerUser();
            }
            // Escape does nothing while the disconnect panel is up. During the countdown it exits
            // at once. Otherwise it opens the confirm dialog, whose text warns during a hand that
            // the system will play random cards for the player.
            if (Input.GetKeyDown(KeyCode.Escape) && !isdiaox)
            {
                if (iscs)
                {
                    exitButton();
                }
                else
                {
                    WindowShows.SetWindows.SetActive(false);
                    WindowShows.EscTooltip.SetActive(true);
                    WindowShows.yes.GetComponentInChildren<UILabel>().text = "确定";
                    WindowShows.no.GetComponentInChildren<UILabel>().text = "取消";
                    SoundButton(WindowShows.EscTooltip);
                    if (isdaMj)
                    {
                        GameObject.Find("LabelSs").GetComponent<UILabel>().text = "退出将由系统代替随机出牌完成本局哦！";
                    }
                    else
                    {
                        GameObject.Find("LabelSs").GetComponent<UILabel>().text = "是否退出游戏大厅";
                    }
                }
            }
            else if (Time.timeSinceLevelLoad >= 10 && iscs)
            {
                // This runs every frame from 10 seconds after load while the countdown is live and
                // Escape is not pressed. The dialog's buttons read 返回 (back) and 开始 (start), and
                // the start button's Fou handler sends ready.
                WindowShows.biaoqing.SetActive(false);
                WindowShows.Biaoq.SetActive(false);
                WindowShows.Changyy.SetActive(false);
                count = 0;

                WindowShows.SetWindows.SetActive(false);
                WindowShows.EscTooltip.SetActive(true);
                WindowShows.yes.GetComponentInChildren<UILabel>().text = "返回";
                WindowShows.no.GetComponentInChildren<UILabel>().text = "开始";
                SoundButton(WindowShows.EscTooltip);
                // Shows the seconds left until 16. At 12.7 seconds it shows (int)3.3, which is 3.
                // At 16 seconds or later exitButton runs, and clearing iscs ends this branch.
                GameObject.Find("LabelSs").GetComponent<UILabel>().text = (int)(16 - Time.timeSinceLevelLoad) + "秒之后将返回主页";
                if (16 - Time.timeSinceLevelLoad <= 0)
                {
                    exitButton();
                    iscs = false;
                }
            }
            // Profile panel, opened after a getPlayerInfo reply. Chat panels and settings are
            // closed first so only one overlay is shown.
            if (isPlayerUsers)//查看个人信息
            {
                isPlayerUsers = false;
                WindowShows.biaoqing.SetActive(false);
                WindowShows.Biaoq.SetActive(false);
                WindowShows.Changyy.SetActive(false);

                WindowShows.SetWindows.SetActive(false);
                count = 0;
                WindowShows.UserXinx.SetActive(true);
                SoundButton(WindowShows.UserXinx);
                // Shows the record as wins 赢, losses 亏 and draws 平, and the level title sprite
                // named "title" plus the level.
                WindowShows.zhanji.text = pm.playerInfo.win + "赢" + pm.playerInfo.loss + "亏" + pm.playerInfo.draw + "平";
                WindowShows.Zuoqi.spriteName = "title" + pm.playerInfo.level;
                WindowShows.Zuoqi.MakePixelPerfect();
                // MakePixelPerfect sets the sprite to its native size. The scale is then cut to
                // 0.6 of that on x and y.
                WindowShows.Zuoqi.transform.localScale = new Vector3(WindowShows.Zuoqi.transform.localScale.x * 0.6f, WindowShows.Zuoqi.transform.localScale.y * 0.6f, 0);
                string rys = string.Empty;
                // The seat is found by matching userID against the seat ids. At most six honor
                // names are joined, and each id n maps to ry[n - 1]; id 3, for example, shows the
                // third entry. player1 has no branch, so its panel gets no names.
                if (userID == player2.id)
                {
                    for (int i = 0; i < rightActive.Count && i < 6; i++)
                    {
                        int index = (int)rightActive[i];
                        rys += "   " + ((TaskAid)(ry[index - 1])).name.ToString();
                    }
                }
                else if (userID == player3.id)
                {
                    for (int i = 0; i < topActive.Count && i < 6; i++)
                    {
                        int index = (int)topActive[i];
                        rys += "   " + ((TaskAid)(ry[index - 1])).name.ToString();
                    }
                }
                else if (userID == player4.id)
                {
                    for (int i = 0; i < leftActive.Count && i < 6; i++)
                    {
                        int index = (int)leftActive[i];
                        rys += "   " + ((TaskAid)(ry[index - 1])).name.ToString();
                    }
                }
                WindowShows.Ry.text = rys;
                WindowShows.liwu.SetActive(true);
                // Four gift counts are shown from pm.gift[0] to pm.gift[3], so the reply's gift
                // array needs at least four entries.
                WindowShows.liwu.GetComponentsInChildren<UILabel>()[0].text = pm.gift[0].ToString();
                WindowShows.liwu.GetComponentsInChildren<UILabel>()[1].text = pm.gift[1].ToString();
                WindowShows.liwu.GetComponentsInChildren<UILabel>()[2].text = pm.gift[2].ToString();
                WindowShows.liwu.GetComponentsInChildren<UILabel>()[3].text = pm.gift[3].ToString();
            }
            // Opens the gift panel and writes each count into the label of the button named
            // "Button" plus the gift id; id 3 writes into Button3.
            if (iszengs)//赠送礼物数量
            {
                WindowShows.LiwuPanel.SetActive(true);
                SoundButton(WindowShows.LiwuPanel);
                for (int i = 0; i < liwuges.Count; i++)
                {
                    UILabel countLabel = GameObject.Find("Button" + ((Gife)liwuges[i]).id).GetComponentInChildren<UILabel>();
                    countLabel.text = ((Gife)liwuges[i]).cnt.ToString();
                }
                iszengs = false;
            }
            // After a successful gift, the matching entry's count drops by one and its button
            // label is updated. The server's message then rises on a tween from y 73 to y 120.
            if (isChenggzs)//赠送成功设置物品显示
            {
                for (int i = 0; i < liwuges.Count; i++)
                {
                    if (((Gife)liwuges[i]).id == propId)
                    {
                        ((Gife)liwuges[i]).cnt--;
                        UILabel countLabel = GameObject.Find("Button" + ((Gife)liwuges[i]).id).GetComponentInChildren<UILabel>();
                        countLabel.text = ((Gife)liwuges[i]).cnt.ToString();
                    }
                }
                WindowShows.Texts.GetComponent<UILabel>().enabled = true;
                WindowShows.Texts.GetComponent<UILabel>().text = zsLable;
                WindowShows.Texts.GetComponent<TweenPosition>().enabled = true;
                WindowShows.Texts.GetComponent<TweenPosition>().Reset();
                WindowShows.Texts.GetComponent<TweenPosition>().from = new Vector3(0, 73, 0);
                WindowShows.Texts.GetComponent<TweenPosition>().to = new Vector3(0, 120, 0);
                isChenggzs = false;
            }
            // On failure the message is placed at y 85 without a tween, so the check below does
            // not hide it.
            if (sbZhengs)
            {
                WindowShows.Texts.transform.localPosition = new Vector3(0, 85, 0);
                WindowShows.Texts.GetComponent<UILabel>().enabled = true;
                WindowShows.Texts.GetComponent<UILabel>().text = zsLable;
                sbZhengs = false;
            }
            // Hides the gift message once its tween has reached y 120, the end point set by the
            // success branch.
            if (WindowShows.LiwuPanel.activeSelf)
            {
                Vector3 v = WindowShows.Texts.transform.localPosition;
                if (v.y == 120)
                {
                    WindowShows.Texts.GetComponent<UILabel>().enabled = false;
                }
            }
            if (isYaoyu)//邀请好友提示窗口
            {
                WindowShows.Yaoyu.SetActive(true);
                SoundButton(WindowShows.Yaoyu);
                // Yes and no buttons appear only for status 2, the code 300 reply. Statuses 1 and
                // 3 show the text alone.
                switch (status)
                {
                    case 1:
                        {
                            WindowShows.shi.SetActive(false);
                            WindowShows.fou.SetActive(false);
                        }
                        break;
                    case 2:
                        {
                            WindowShows.shi.SetActive(true);
                            WindowShows.fou.SetActive(true);
                        }
                        break;
                    case 3:
                        {
                            WindowShows.shi.SetActive(false);
                            WindowShows.fou.SetActive(false);
                        }
                        break;
                }
                GameObject.Find("LabelS").GetComponent<UILabel>().text = strInfo;
                isYaoyu = false;
            }
            // The flag is never cleared here, so the disconnect panel is forced visible on every
            // frame from then on.
            if (isdiaox)
            {
                WindowShows.diaoxian.SetActive(true);
                WindowShows.diaoxian.GetComponentsInChildren<UILabel>()[1].text = diaoxInfo;
            }
            // Runs every frame so that moving a slider in the settings window takes effect at
            // once.
            UpdateMusic();
            // The trade number arrives in a callback. BuyJinBi runs here, on the next frame, with
            // the item index saved by the recharge handler.
            if (isGetTradeNo)
            {
                isGetTradeNo = false;
                BuyJinBi(index);
            }
            if (isUpdate)
            {
                isUpdate = false;
                WindowShows.user1.GetComponentsInChildren<UILabel>()[0].text = doudou.ToString();
            }
            // Redraws all four seats after a snapshot. The layout matches PlayerUser's, without
            // the ready markers, and ends by setting CardShow.beforeOver.
            if (isGetUser)
            {
                isGetUser = false;
                WindowShows.playericon.enabled = true;
                WindowShows.playericon.spriteName = "head" + player1.roleId;
                WindowShows.user1.SetActive(true);
                // An odd roleId switches the second sprite to "man", so roleId 3 gets it and
                // roleId 4 keeps the sprite's current name. The head sprite is "head" plus roleId.
                if (player1.roleId % 2 == 1)
                {
                    WindowShows.user1.GetComponentsInChildren<UISprite>()[1].spriteName = "man";
                }
                // Model 1 shows the "yinbi" currency icon and any other model shows "bi".
                if (MainPanel.model == 1)
                {
                    WindowShows.user1.GetComponentsInChildren<UISprite>()[2].spriteName = "yinbi";
                }
                else
                {
                    WindowShows.user1.GetComponentsInChildren<UISprite>()[2].spriteName = "bi";
                }
                // An honor value of 0 leaves the title label as it is. A value n shows al[n - 1].
                if (player1.honor > 0)
                {
                    WindowShows.user1.GetComponentsInChildren<UILabel>()[2].text = ((TaskAid)(al[player1.honor - 1])).name;
                }
                WindowShows.user1.GetComponentsInChildren<UILabel>()[0].text = player1.douNum.ToString();
                WindowShows.user1.GetComponentsInChildren<UILabel>()[1].text = player1.nickname.ToString();
                // A seat id of 0 marks an empty seat, whose icon and panel are hidden.
                if (player2.id == 0)
                {
                    WindowShows.righticon.enabled = false;
                    WindowShows.user2.SetActive(false);
                }
                else
                {
                    WindowShows.righticon.enabled = true;
                    WindowShows.righticon.spriteName = "head" + player2.roleId;
                    WindowShows.user2.SetActive(true);
                    if (player2.roleId % 2 == 1)
                    {
                        WindowShows.user2.GetComponentsInChildren<UISprite>()[1].spriteName = "man";
                    }
                    if (player2.honor > 0)
                    {
                        WindowShows.user2.GetComponentsInChildren<UILabel>()[2].text = ((TaskAid)(al[player2.honor - 1])).name;
                    }
                    WindowShows.user2.GetComponentsInChildren<UILabel>()[0].text = player2.douNum.ToString();
                    WindowShows.user2.GetComponentsInChildren<UILabel>()[1].text = player2.nickname.ToString();
                    if (MainPanel.model == 1)
                    {
                        WindowShows.user2.GetComponentsInChildren<UISprite>()[2].spriteName = "yinbi";
                    }
                    else
                    {
                        WindowShows.user2.GetComponentsInChildren<UISprite>()[2].spriteName = "bi";
                    }
                }
                if (player3.id == 0)
                {
                    WindowShows.topicon.enabled = false;
                    WindowShows.user3.SetActive(false);
                }
                else
                {
                    WindowShows.topicon.enabled = true;
                    WindowShows.topicon.spriteName = "head" + player3.roleId;
                    WindowShows.user3.SetActive(true);
                    if (player3.roleId % 2 == 1)
                    {
                        WindowShows.user3.GetComponentsInChildren<UISprite>()[1].spriteName = "man";
                    }
                    if (player3.honor > 0)
                    {
                        WindowShows.user3.GetComponentsInChildren<UILabel>()[2].text = ((TaskAid)(al[player3.honor - 1])).name;
                    }
                    WindowShows.user3.GetComponentsInChildren<UILabel>()[0].text = player3.douNum.ToString();
                    WindowShows.user3.GetComponentsInChildren<UILabel>()[1].text = player3.nickname.ToString();
                    if (MainPanel.model == 1)
                    {
                        WindowShows.user3.GetComponentsInChildren<UISprite>()[2].spriteName = "yinbi";
                    }
                    else
                    {
                        WindowShows.user3.GetComponentsInChildren<UISprite>()[2].spriteName = "bi";
                    }
                }
                if (player4.id == 0)
                {
                    WindowShows.lefticon.enabled = false;
                    WindowShows.user4.SetActive(false);
                }
                else
                {
                    WindowShows.lefticon.enabled = true;
                    WindowShows.lefticon.spriteName = "head" + player4.roleId;
                    WindowShows.user4.SetActive(true);
                    if (player4.roleId % 2 == 1)
                    {
                        WindowShows.user4.GetComponentsInChildren<UISprite>()[1].spriteName = "man";
                    }
                    if (player4.honor > 0)
                    {
                        WindowShows.user4.GetComponentsInChildren<UILabel>()[2].text = ((TaskAid)(al[player4.honor - 1])).name;
                    }
                    WindowShows.user4.GetComponentsInChildren<UILabel>()[0].text = player4.douNum.ToString();
                    WindowShows.user4.GetComponentsInChildren<UILabel>()[1].text = player4.nickname.ToString();
                    if (MainPanel.model == 1)
                    {
                        WindowShows.user4.GetComponentsInChildren<UISprite>()[2].spriteName = "yinbi";
                    }
                    else
                    {
                        WindowShows.user4.GetComponentsInChildren<UISprite>()[2].spriteName = "bi";
                    }
                }
                CardShow.beforeOver = true;
            }
        }
        /// <summary>
        /// Toggles the recharge window. Opening it also closes the chat, emote and settings panels.
        /// </summary>
        void onRecharge()//充值按钮
        {
            if (WindowShows.rechargeWindow.activeSelf)
            {
                WindowShows.rechargeWindow.SetActive(false);
            }
            else
            {
                WindowShows.rechargeWindow.SetActive(true);
                SoundButton(WindowShows.rechargeWindow);
                WindowShows.biaoqing.SetActive(false);
                WindowShows.Biaoq.SetActive(false);
                WindowShows.Changyy.SetActive(false);
                WindowShows.SetWindows.SetActive(false);
            }
        }
        /// <summary>
        /// The start button only sends ready. isStart is raised when the reply comes back with
        /// Code.OK.
        /// </summary>
        void onStart()//开始游戏
        {
            readyOK();
        }
        /// <summary>
        /// Turns trusteeship off, but not while the local player is in baoting.
        /// </summary>
        void onTgbg()//取消托管
        {
            if (!PlayerCard.baooting)
            {
                istg = false;
                PlayerCard.isZdTuog = false;
                WindowShows.robot.SetActive(false);
                WindowShows.bgbutton.SetActive(false);
            }
        }
        /// <summary>
        /// Toggles trusteeship during a hand while the player is not in baoting. bgbutton's
        /// visibility is the toggle state. PlayerCard.isZdTuog is raised only when mj.nextActor is
        /// 1 at the moment it is turned on.
        /// </summary>
        void onTrusteeship()
        {
            if (!PlayerCard.baooting && isdaMj)
            {
                if (!WindowShows.bgbutton.activeSelf)
                {
                    if (mj.nextActor == 1)
                    {
                        PlayerCard.isZdTuog = true;
                    }
                    else
                    {
                        PlayerCard.isZdTuog = false;
                    }
                    istg = true;
                    WindowShows.robot.SetActive(true);
                    WindowShows.bgbutton.SetActive(true);
                }
                else
                {
                    istg = false;
                    PlayerCard.isZdTuog = false;
                    WindowShows.robot.SetActive(false);
                    WindowShows.bgbutton.SetActive(false);
                }
            }
            // Runs even when the toggle is refused, so the out-card button and the drop-down
            // always close.
            WindowShows.outCard.SetActive(false);
            WindowShows.Caozuo.SetActive(false);
        }

        #region 服务器请求接口
        /// <summary>
        /// Main poll. It sends curActId and the pending move, then handles the reply by code.
        /// Code.OK with overShow: if curActId is echoed, actionId 0 is seat info, 1 is the deal, 2
        /// to 9998 is a turn and 9999 is the round result, after which curActId moves to nextActId.
        /// Code 400 is a disconnect notice. Code 100 with overShow is a full table snapshot.
        /// </summary>
        void getAction()//客户端接口请求
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("actionId", curActId);
                msg.Add("action", action);
                msg.Add("cardId", cardId);
                msg.Add("actionLen", actionLen);
                msg.Add("playerId", AppData.playerId);
                msg.Add("zpf", 1);
                pclient.request("area.playerHandler.getAction", msg, delegate (JsonObject data)
                {
                    // Set on every reply, whatever its code.
                    Reconnection.isRun = true;
                    string jsonStr = data.ToString();
                    Debuger.Log("jsonStr: " + jsonStr);
                    JsonData json = JsonMapper.ToObject(jsonStr);
                    // The (int) and (string) casts on JsonData throw if a key is missing or has
                    // another type. That happens inside the callback, which runs after this
                    // method's try block has returned.
                    if ((int)json["code"] == Code.OK && overShow)
                    {
                        int actionId = (int)json["curActId"];//返回动作id
                        // A reply for an older id changes no state, but curActId still moves to
                        // nextActId afterwards.
                        if (actionId == curActId)
                        {
                            Debuger.Log("actionId: " + actionId + "-----" + curActId);
                            // Seat reply: hall, desk, cost and update address, plus the four
                            // seats. Raising isuser makes Update show the waiting screen and draw
                            // the seats.
                            if (actionId == 0)
                            {
                                fangNumber = (string)json["deskId"];
                                datNumber = (string)json["hallId"];
                                daTing = (int)json["daTing"];
                                deskNums = (int)json["deskNums"];
                                updateUrl = (string)json["updateUrl"];
                                datDe = (int)json["deDou"];

                                JsonData seat1 = json["seat1"];
                                player1 = getPlayer(seat1);
                                JsonData seat2 = json["seat2"];
                                player2 = getPlayer(seat2);
                                JsonData seat3 = json["seat3"];
                                player3 = getPlayer(seat3);
                                JsonData seat4 = json["seat4"];
                                player4 = getPlayer(seat4);
                                // Only the first seat reply takes otherActId from the server and
                                // starts the emote poll through isact.
                                if (islit)
                                {
                                    otherActId = (int)json["otherActId"];
                                    islit = false;
                                    isact = true;
                                }
                                serCost = (int)json["serCost"];
                                isuser = true;
                            }
                            else if (actionId == 1)
                            {
                                // Deal reply: a fresh hand list is filled from mycards, along with
                                // the banker, its repeat count and the first actor. Seats are
                                // parsed again so the panels can be redrawn.
                                PlayerCard.stand = new ArrayList();
                                mj = new PlayerMJ();
                                mj.nextActor = (int)json["nextActor"];
                                ZhuangId = (int)json["banker"];
                                lianZhuang = (int)json["lianZhuang"];
                                JsonData mycards = json["mycards"];
                                JsonData seat1 = json["seat1"];
                                player1 = getPlayer(seat1);
                                JsonData seat2 = json["seat2"];
                                player2 = getPlayer(seat2);
                                JsonData seat3 = json["seat3"];
                                player3 = getPlayer(seat3);
                                JsonData seat4 = json["seat4"];
                                player4 = getPlayer(seat4);
                                for (int i = 0; i < mycards.Count; i++)
                                {
                                    PlayerCard.stand.Add((int)mycards[i]);
                                }
                                // The first deal restarts the emote cursor at 0.
                                if (isactt)
                                {
                                    otherActId = 0;
                                    isactt = false;
                                }
                                // overShow is cleared, so no further OK reply is applied and
                                // curActId stops advancing until overShow is set true again.
                                isShowMJ = true;
                                isuser = true;
                                overShow = false;
                            }
                            else if (actionId >= 2 && actionId < 9999 && overShow)//返回的东西保存
                            {
                                // Turn reply: who acted, with which card, who acts next and the
                                // actions offered. It is stored in a new PlayerMJ, and iskaida is
                                // raised for readers of mj.
                                mj = new PlayerMJ();
                                lastactionLen = (int)json["actionLen"];
                                Debuger.Log("lastactionLen: " + lastactionLen);
                                mj.actor = (int)json["actor"];
                                mj.action = (int)json["action"];
                                mj.cardId = (int)json["cardId"];
                                mj.cardNum = (int)json["cardNum"];
                                mj.nextActor = (int)json["nextActor"];
                                mj.preActor = (int)json["preActor"];
                                mj.isChicken = (int)json["isChicken"];
                                mj.preAction = (int)json["preAction"];
                                JsonData nextActions = json["nextActions"];
                                // Each offered action id is copied in order, so nextActions [3, 5]
                                // gives mj.nextActions two entries, 3 then 5.
                                for (int i = 0; i < nextActions.Count; i++)
                                {
                                    mj.nextActions.Add((int)nextActions[i]);
                                }
                                iskaida = true;
                                overShow = false;
                            }
                            else if (actionId == 9999)
                            {
                                // Round result. Its lists start empty, and any of huType,
                                // standCards1 to 4 or overInfo may be null, which leaves the
                                // matching list empty.
                                omj = new OverMj();
                                omj.overType = (int)json["overType"];
                                omj.chickenCard = (int)json["chickenCard"];
                                omj.fanJi = (int)json["fanJi"];
                                JsonData huType = json["huType"];
                                if (huType != null)
                                {
                                    for (int i = 0; i < huType.Count; i++)
                                    {
                                        Hu h = new Hu();
                                        h.seat = (int)huType[i]["seat"];
                                        h.type = (int)huType[i]["type"];
                                        omj.huType.Add(h);
                                    }
                                }
                                JsonData standCards1 = json["standCards1"];
                                if (standCards1 != null)
                                {
                                    for (int i = 0; i < standCards1.Count; i++)
                                    {
                                        omj.standCards1.Add((int)standCards1[i]);
                                    }
                                }
                                JsonData standCards2 = json["standCards2"];
                                if (standCards2 != null)
                                {
                                    for (int i = 0; i < standCards2.Count; i++)
                                    {
                                        omj.standCards2.Add((int)standCards2[i]);
                                    }
                                }
                                JsonData standCards3 = json["standCards3"];
                                if (standCards3 != null)
                                {
                                    for (int i = 0; i < standCards3.Count; i++)
                                    {
                                        omj.standCards3.Add((int)standCards3[i]);
                                    }
                                }
                                JsonData standCards4 = json["standCards4"];
                                if (standCards4 != null)
                                {
                                    for (int i = 0; i < standCards4.Count; i++)
                                    {
                                        omj.standCards4.Add((int)standCards4[i]);
                                    }
                                }
                                JsonData overInfo = json["overInfo"];
                                if (overInfo != null)
                                {
                                    for (int i = 0; i < overInfo.Count; i++)
                                    {
                                        // One EndMj is built per overInfo entry, in reply order.
                                        // getScoreRusult later reads them by column index 0 to 3.
                                        // The reply's total is stored as winnumb.
                                        EndMj em = new EndMj();
                                        em.playerId = (int)overInfo[i]["playerId"];
                                        em.nickname = (string)overInfo[i]["nickname"];
                                        em.roleId = (int)overInfo[i]["roleId"];
                                        em.hu = (int)overInfo[i]["hu"];
                                        em.fang = (int)overInfo[i]["fang"];
                                        em.ji = (int)overInfo[i]["ji"];
                                        em.gang = (int)overInfo[i]["gang"];
                                        em.zhuang = (int)overInfo[i]["zhuang"];
                                        em.dou = (int)overInfo[i]["dou"];
                                        em.score = (int)overInfo[i]["score"];
                                        em.flag = (int)overInfo[i]["flag"];
                                        em.winnumb = (int)overInfo[i]["total"];
                                        em.canyu = (int)overInfo[i]["canyu"];
                                        em.yingli = (int)overInfo[i]["yingli"];
                                        em.jiNum = (int)overInfo[i]["jiNum"];
                                        em.beishu = (int)overInfo[i]["beishu"];
                                        omj.endScore.Add(em);
                                    }
                                }
                                // Raises isend. Update clears it again on exit or replay.
                                isend = true;

                            }
                        }
                        // Advances the cursor for every OK reply that passed the overShow gate,
                        // whether it matched or not.
                        curActId = (int)json["nextActId"];
                    }
                    else if ((int)json["code"] == 400)
                    {
                        // Disconnect notice. Its text goes to the panel that Update keeps open
                        // from then on.
                        diaoxInfo = (string)json["info"];
                        isdiaox = true;
                    }
                    else if ((int)json["code"] == 100 && overShow)
                    {
                        // Snapshot reply. Its curActId is recorded in CardShow even when it does
                        // not match. A matching snapshot replaces the whole table state: hall
                        // data, banker, current turn, the emote cursor and every seat's cards.
                        int actionId = (int)json["curActId"];
                        CardShow.lastActionId = actionId;
                        if (actionId == curActId)
                        {
                            CardShow.isDrak = true;
                            lastactionLen = (int)json["actionLen"];
                            fangNumber = (string)json["deskId"];
                            datNumber = (string)json["hallId"];
                            daTing = (int)json["daTing"];
                            deskNums = (int)json["deskNums"];
                            updateUrl = (string)json["updateUrl"];
                            datDe = (int)json["deDou"];
                            ZhuangId = (int)json["banker"];
                            lianZhuang = (int)json["lianZhuang"];
                            mj = new PlayerMJ();
                            mj.actor = (int)json["actor"];
                            mj.action = (int)json["action"];
                            mj.cardId = (int)json["cardId"];
                            mj.cardNum = (int)json["cardNum"];
                            mj.nextActor = (int)json["nextActor"];
                            // The keys chhickenActor and dutyChicken are read exactly as the
                            // server spells them.
                            CardShow.cfjActor = (int)json["chhickenActor"];
                            CardShow.zrjActor = (int)json["dutyChicken"];
                            otherActId = (int)json["otherActId"];
                            JsonData nextActions = json["nextActions"];
                            for (int i = 0; i < nextActions.Count; i++)
                            {
                                mj.nextActions.Add((int)nextActions[i]);
                            }
                            // When the snapshot is for actionId 0, it also carries the four
                            // players under user1 to user4, and isGetUser makes Update redraw
                            // them.
                            if (actionId == 0)
                            {
                                JsonData user1 = json["user1"];
                                player1 = getPlayer(user1);
                                JsonData user2 = json["user2"];
                                player2 = getPlayer(user2);
                                JsonData user3 = json["user3"];
                                player3 = getPlayer(user3);
                                JsonData user4 = json["user4"];
                                player4 = getPlayer(user4);
                                isGetUser = true;
                            }
                            // seat1 is the local player, whose full hand is included. Seats 2 to 4
                            // send only a card count (cardsNum) for their hands.
                            JsonData seat1 = json["seat1"];
                            CardShow.pBaoTing = (bool)seat1["baoTing"];
                            JsonData standCards = seat1["standCards"];
                            PlayerCard.stand = new ArrayList();
                            for (int i = 0; i < standCards.Count; i++)
                            {
                                PlayerCard.stand.Add((int)standCards[i]);
                            }
                            JsonData outCards = seat1["outCards"];
                            CardShow.pout = new ArrayList();
                            for (int i = 0; i < outCards.Count; i++)
                            {
                                CardShow.pout.Add((int)outCards[i]);
                            }
                            Debuger.Log("CardShow.pout==:" + CardShow.pout.Count);
                            JsonData pengCards = seat1["pengCards"];
                            CardShow.pPeng = new ArrayList();
                            for (int i = 0; i < pengCards.Count; i++)
                            {
                                CardShow.pPeng.Add((int)pengCards[i]);
                            }
                            Debuger.Log("CardShow.pPeng==:" + CardShow.pPeng.Count);
                            JsonData gangCards = seat1["gangCards"];
                            CardShow.pGang = new ArrayList();
                            for (int i = 0; i < gangCards.Count; i++)
                            {
                                // gangCards entries are objects, and only their cardId is kept.
                                // The other gang lists hold plain ids.
                                CardShow.pGang.Add((int)gangCards[i]["cardId"]);
                            }
                            JsonData darkGangCards = seat1["darkGangCards"];
                            CardShow.pDgang = new ArrayList();
                            for (int i = 0; i < darkGangCards.Count; i++)
                            {
                                CardShow.pDgang.Add((int)darkGangCards[i]);
                            }
                            JsonData turnGangCars = seat1["turnGangCars"];
                            CardShow.pTgang = new ArrayList();
                            for (int i = 0; i < turnGangCars.Count; i++)
                            {
                                CardShow.pTgang.Add((int)turnGangCars[i]);
                            }
                            JsonData noGangCards = seat1["noGangCards"];
                            CardShow.pNgang = new ArrayList();
                            for (int i = 0; i < noGangCards.Count; i++)
                            {
                                CardShow.pNgang.Add((int)noGangCards[i]);
                            }
                            // seat2's data goes to the CardShow fields with the r prefix, seat3's
                            // to t and seat4's to l, the same right, top and left order that
                            // PlayerUser uses for player2 to player4.
                            JsonData seat2 = json["seat2"];
                            CardShow.rBaoTing = (bool)seat2["baoTing"];
                            CardShow.stand2 = (int)seat2["cardsNum"];
                            JsonData outCards2 = seat2["outCards"];
                            CardShow.rout = new ArrayList();
                            for (int i = 0; i < outCards2.Count; i++)
                            {
                                CardShow.rout.Add((int)outCards2[i]);
                            }
                            JsonData pengCards2 = seat2["pengCards"];
                            CardShow.rPeng = new ArrayList();
                            for (int i = 0; i < pengCards2.Count; i++)
                            {
                                CardShow.rPeng.Add((int)pengCards2[i]);
                            }
                            JsonData gangCards2 = seat2["gangCards"];
                            CardShow.rGang = new ArrayList();
                            for (int i = 0; i < gangCards2.Count; i++)
                            {
                                CardShow.rGang.Add((int)gangCards2[i]["cardId"]);
                            }
                            JsonData darkGangCards2 = seat2["darkGangCards"];
                            CardShow.rDgang = new ArrayList();
                            for (int i = 0; i < darkGangCards2.Count; i++)
                            {
                                CardShow.rDgang.Add((int)darkGangCards2[i]);
                            }
                            JsonData turnGangCars2 = seat2["turnGangCars"];
                            CardShow.rTgang = new ArrayList();
                            for (int i = 0; i < turnGangCars2.Count; i++)
                            {
                                CardShow.rTgang.Add((int)turnGangCars2[i]);
                            }
                            JsonData noGangCards2 = seat2["noGangCards"];
                            CardShow.rNgang = new ArrayList();
                            for (int i = 0; i < noGangCards2.Count; i++)
                            {
                                CardShow.rNgang.Add((int)noGangCards2[i]);
                            }
                            JsonData seat3 = json["seat3"];
                            // PlayerCard.baooting is read from seat1, the local seat, even though
                            // this step sits among seat3's fields.
                            PlayerCard.baooting = (bool)seat1["baoTing"];
                            CardShow.tBaoTing = (bool)seat3["baoTing"];
                            CardShow.stand3 = (int)seat3["cardsNum"];
                            JsonData outCards3 = seat3["outCards"];
                            CardShow.tout = new ArrayList();
                            for (int i = 0; i < outCards3.Count; i++)
                            {
                                CardShow.tout.Add((int)outCards3[i]);
                            }
                            JsonData pengCards3 = seat3["pengCards"];
                            CardShow.tPeng = new ArrayList();
                            for (int i = 0; i < pengCards3.Count; i++)
                            {
                                CardShow.tPeng.Add((int)pengCards3[i]);
                            }
                            JsonData gangCards3 = seat3["gangCards"];
                            CardShow.tGang = new ArrayList();
                            for (int i = 0; i < gangCards3.Count; i++)
                            {
                                CardShow.tGang.Add((int)gangCards3[i]["cardId"]);
                            }
                            JsonData darkGangCards3 = seat3["darkGangCards"];
                            CardShow.tDgang = new ArrayList();
                            for (int i = 0; i < darkGangCards3.Count; i++)
                            {
                                CardShow.tDgang.Add((int)darkGangCards3[i]);
                            }
                            JsonData turnGangCars3 = seat3["turnGangCars"];
                            CardShow.tTgang = new ArrayList();
                            for (int i = 0; i < turnGangCars3.Count; i++)
                            {
                                CardShow.tTgang.Add((int)turnGangCars3[i]);
                            }
                            JsonData noGangCards3 = seat3["noGangCards"];
                            CardShow.tNgang = new ArrayList();
                            for (int i = 0; i < noGangCards3.Count; i++)
                            {
                                CardShow.tNgang.Add((int)noGangCards3[i]);
                            }
                            JsonData seat4 = json["seat4"];
                            CardShow.lBaoTing = (bool)seat4["baoTing"];
                            CardShow.stand4 = (int)seat4["cardsNum"];
                            JsonData outCards4 = seat4["outCards"];
                            CardShow.lout = new ArrayList();
                            for (int i = 0; i < outCards4.Count; i++)
                            {
                                CardShow.lout.Add((int)outCards4[i]);
                            }
                            JsonData pengCards4 = seat4["pengCards"];
                            CardShow.lPeng = new ArrayList();
                            for (int i = 0; i < pengCards4.Count; i++)
                            {
                                CardShow.lPeng.Add((int)pengCards4[i]);
                            }
                            JsonData gangCards4 = seat4["gangCards"];
                            CardShow.lGang = new ArrayList();
                            for (int i = 0; i < gangCards4.Count; i++)
                            {
                                CardShow.lGang.Add((int)gangCards4[i]["cardId"]);
                            }
                            JsonData darkGangCards4 = seat4["darkGangCards"];
                            CardShow.lDgang = new ArrayList();
                            for (int i = 0; i < darkGangCards4.Count; i++)
                            {
                                CardShow.lDgang.Add((int)darkGangCards4[i]);
                            }
                            JsonData turnGangCars4 = seat4["turnGangCars"];
                            CardShow.lTgang = new ArrayList();
                            for (int i = 0; i < turnGangCars4.Count; i++)
                            {
                                CardShow.lTgang.Add((int)turnGangCars4[i]);
                            }
                            JsonData noGangCards4 = seat4["noGangCards"];
                            CardShow.lNgang = new ArrayList();
                            for (int i = 0; i < noGangCards4.Count; i++)
                            {
                                CardShow.lNgang.Add((int)noGangCards4[i]);
                            }

                            // After a snapshot the hand counts as in progress. The start button is
                            // hidden, the countdown stops and further OK replies are gated off.
                            CardShow.is100Ok = true;
                            overShow = false;
                            isStart = true;
                            iscs = false;
                            isdaMj = true;
                        }
                        // The cursor moves to nextActId for code 100 replies too, matched or not.
                        curActId = (int)json["nextActId"];
                        Debuger.Log("-------------------------" + curActId);
                    }
                });
            }
            catch (Exception e)
            {

            }
        }
        /// <summary>
        /// Second poll, for emotes and chat. It sends the otherActId cursor and the local player's
        /// pending emote. When the echoed curOtherActId matches, the event becomes bq and isSend is
        /// raised. The cursor moves to nextOtherActId on every Code.OK reply.
        /// </summary>
        void getOtherAction()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("otherActId", otherActId);
                msg.Add("myActId", myActId);
                msg.Add("otherType", otherType);
                msg.Add("otherAct", otherAct);
                msg.Add("playerId", AppData.playerId);
                pclient.request("area.playerHandler.getOtherAction", msg, delegate (JsonObject data)
                {
                    string jsonStr = data.ToString();
                    Debuger.Log("OtherAc: " + jsonStr);
                    JsonData json = JsonMapper.ToObject(jsonStr);
                    if ((int)json["code"] == Code.OK)
                    {
                        int otherActionId = (int)json["curOtherActId"];//用作表示执行动作id
                        if (otherActionId == otherActId)
                        {
                            bq = new BiaoQLtian();
                            bq.actor = (int)json["actor"];
                            bq.type = (int)json["type"];
                            bq.action = (int)json["action"];
                            isSend = true;
                        }
                        otherActId = (int)json["nextOtherActId"];
                    }
                });
            }
            catch (Exception e)
            {

            }
        }
        #endregion

        #region 登录请求
        /// <summary>
        /// Builds an AppUser from one seat object. honor is read from the key honour. A missing key
        /// or a value of the wrong type throws from its cast.
        /// </summary>
        AppUser getPlayer(JsonData seat)
        {
            return new AppUser()
            {
                id = (int)seat["playerId"],
                roleId = (int)seat["roleId"],
                nickname = (string)seat["nickname"],
                isReady = (int)seat["isReady"],
                isLeave = (int)seat["isLeave"],
                douNum = (int)seat["douNum"],
                honor = (int)seat["honour"]
            };
        }
        /// <summary>
        /// Draws all four seat panels after a seat or deal reply. For seats 2 to 4 the ready marker
        /// becomes "reading" or "waitting". player1's marker is only changed when ready, which also
        /// stops the countdown and hides the start button.
        /// </summary>
        void PlayerUser()//登陆成功之后初始化界面
        {
            WindowShows.playericon.enabled = true;
            // The ready markers are found by hierarchy path, so these objects must be active when
            // this runs or Find returns null.
            UISprite playerReadySprite = GameObject.Find("playeruser/isreading").GetComponent<UISprite>();
            if (player1.isReady == 1)
            {
                playerReadySprite.spriteName = "reading";
                iscs = false;
                if (WindowShows.startButtor.activeSelf)
                {
                    WindowShows.startButtor.SetActive(false);
                }
            }
            WindowShows.playericon.spriteName = "head" + player1.roleId;
            WindowShows.user1.SetActive(true);
            if (player1.roleId % 2 == 1)
            {
                WindowShows.user1.GetComponentsInChildren<UISprite>()[1].spriteName = "man";
            }
            if (MainPanel.model == 1)
            {
                WindowShows.user1.GetComponentsInChildren<UISprite>()[2].spriteName = "yinbi";
            }
            else
            {
                WindowShows.user1.GetComponentsInChildren<UISprite>()[2].spriteName = "bi";
            }
            if (player1.honor > 0)
            {
                WindowShows.user1.GetComponentsInChildren<UILabel>()[2].text = ((TaskAid)(al[player1.honor - 1])).name;
            }
            WindowShows.user1.GetComponentsInChildren<UILabel>()[0].text = player1.douNum.ToString();
            WindowShows.user1.GetComponentsInChildren<UILabel>()[1].text = player1.nickname.ToString();
            UISprite rightReadySprite = GameObject.Find("rightuser/isreading").GetComponent<UISprite>();
            if (player2.isReady == 1)
            {
                rightReadySprite.spriteName = "reading";
            }
            else
            {
                rightReadySprite.spriteName = "waitting";
            }
            if (player2.id == 0)
            {
                WindowShows.righticon.enabled = false;
                WindowShows.user2.SetActive(false);
            }
            else
            {
                WindowShows.righticon.enabled = true;
                WindowShows.righticon.spriteName = "head" + player2.roleId;
                WindowShows.user2.SetActive(true);
                if (player2.roleId % 2 == 1)
                {
                    WindowShows.user2.GetComponentsInChildren<UISprite>()[1].spriteName = "man";
                }
                if (player2.honor > 0)
                {
                    WindowShows.user2.GetComponentsInChildren<UILabel>()[2].text = ((TaskAid)(al[player2.honor - 1])).name;
                }
                WindowShows.user2.GetComponentsInChildren<UILabel>()[0].text = player2.douNum.ToString();
                WindowShows.user2.GetComponentsInChildren<UILabel>()[1].text = player2.nickname.ToString();
                if (MainPanel.model == 1)
                {
                    WindowShows.user2.GetComponentsInChildren<UISprite>()[2].spriteName = "yinbi";
                }
                else
                {
                    WindowShows.user2.GetComponentsInChildren<UISprite>()[2].spriteName = "bi";
                }
            }
            UISprite topReadySprite = GameObject.Find("topuser/isreading").GetComponent<UISprite>();
            if (player3.isReady == 1)
            {
                topReadySprite.spriteName = "reading";
            }
            else
            {
                topReadySprite.spriteName = "waitting";
            }
            if (player3.id == 0)
            {
                WindowShows.topicon.enabled = false;
                WindowShows.user3.SetActive(false);
            }
            else
            {
                WindowShows.topicon.enabled = true;
                WindowShows.topicon.spriteName = "head" + player3.roleId;
                WindowShows.user3.SetActive(true);
                if (player3.roleId % 2 == 1)
                {
                    WindowShows.user3.GetComponentsInChildren<UISprite>()[1].spriteName = "man";
                }
                if (player3.honor > 0)
                {
                    WindowShows.user3.GetComponentsInChildren<UILabel>()[2].text = ((TaskAid)(al[player3.honor - 1])).name;
                }
                WindowShows.user3.GetComponentsInChildren<UILabel>()[0].text = player3.douNum.ToString();
                WindowShows.user3.GetComponentsInChildren<UILabel>()[1].text = player3.nickname.ToString();
                if (MainPanel.model == 1)
                {
                    WindowShows.user3.GetComponentsInChildren<UISprite>()[2].spriteName = "yinbi";
                }
                else
                {
                    WindowShows.user3.GetComponentsInChildren<UISprite>()[2].spriteName = "bi";
                }
            }
            UISprite leftReadySprite = GameObject.Find("leftuser/isreading").GetComponent<UISprite>();
            if (player4.isReady == 1)
            {
                leftReadySprite.spriteName = "reading";
            }
            else
            {
                leftReadySprite.spriteName = "waitting";
            }
            if (player4.id == 0)
            {
                WindowShows.lefticon.enabled = false;
                WindowShows.user4.SetActive(false);
            }
            else
            {
                WindowShows.lefticon.enabled = true;
                WindowShows.lefticon.spriteName = "head" + player4.roleId;
                WindowShows.user4.SetActive(true);
                if (player4.roleId % 2 == 1)
                {
                    WindowShows.user4.GetComponentsInChildren<UISprite>()[1].spriteName = "man";
                }
                if (player4.honor > 0)
                {
                    WindowShows.user4.GetComponentsInChildren<UILabel>()[2].text = ((TaskAid)(al[player4.honor - 1])).name;
                }
                WindowShows.user4.GetComponentsInChildren<UILabel>()[0].text = player4.douNum.ToString();
                WindowShows.user4.GetComponentsInChildren<UILabel>()[1].text = player4.nickname.ToString();
                if (MainPanel.model == 1)
                {
                    WindowShows.user4.GetComponentsInChildren<UISprite>()[2].spriteName = "yinbi";
                }
                else
                {
                    WindowShows.user4.GetComponentsInChildren<UISprite>()[2].spriteName = "bi";
                }
            }
        }
        /// <summary>
        /// While the settings window is open, the sliders drive the volume of the TXmusic sources
        /// and the background music on every frame. After it closes, a pending isSet copies the
        /// sound slider to the Anchor button sounds once.
        /// </summary>
        void UpdateMusic()//设置中按钮声音开启
        {
            if (WindowShows.SetWindows.activeSelf)
            {
                AudioSource[] sources = GameObject.Find("TXmusic").GetComponentsInChildren<AudioSource>();
                for (int i = 0; i < sources.Length; i++)
                {
                    sources[i].volume = WindowShows.sound.sliderValue;
                }
                WindowShows.bgmusic.volume = WindowShows.music.sliderValue;
            }
            else if (isSet)
            {
                UIButtonSound[] us = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
                for (int i = 0; i < us.Length; i++)
                {
                    us[i].volume = WindowShows.sound.sliderValue;
                }
                isSet = false;
            }
        }
        /// <summary>
        /// Sends ready for the local player. Only a Code.OK reply raises isStart, and other codes
        /// are ignored.
        /// </summary>
        void readyOK()//请求开始
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("playerId", AppData.playerId);
                pclient.request("area.playerHandler.readyOK", msg, delegate (JsonObject data)
                {
                    string jsonStr = data.ToString();
                    Debuger.Log("jsonStr: " + jsonStr);
                    JsonData json = JsonMapper.ToObject(jsonStr);
                    if ((int)json["code"] == Code.OK)
                    {
                        isStart = true;
                    }
                });
            }
            catch (Exception e) { }
        }
        /// <summary>
        /// Asks for another round. myActId and isSend are cleared first. Code.OK reloads the scene
        /// through isagainPlay, and any other code shows the reply's info in the enterInfo panel.
        /// </summary>
        void againButton()//请求再来一局
        {
            try
            {
                myActId = 0;
                isSend = false;
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("playerId", AppData.playerId);
                msg.Add("zpFlag", 1);
                pclient.request("area.playerHandler.againPlay", msg, delegate (JsonObject data)
                {
                    string jsonStr = data.ToString();
                    Debuger.Log("jsonStr: " + jsonStr);
                    JsonData json = JsonMapper.ToObject(jsonStr);
                    if ((int)json["code"] == Code.OK)
                    {
                        isagainPlay = true;
                    }
                    else
                    {
                        enterInfo = true;
                        enMessage = (string)json["info"];
                    }
                });
            }
            catch (Exception e) { }
        }
        /// <summary>
        /// isexit is raised before the request is sent, so the scene leaves on the next frame
        /// whatever the server replies. The reply is parsed and then ignored.
        /// </summary>
        void exitButton()//退出请求
        {
            try
            {
                isexit = true;
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("playerId", AppData.playerId);
                pclient.request("area.playerHandler.exitDesk", msg, delegate (JsonObject data)
                {
                    string jsonStr = data.ToString();
                    Debuger.Log("jsonStr2: " + jsonStr);
                    JsonData json = JsonMapper.ToObject(jsonStr);
                    if ((int)json["code"] == Code.OK)
                    {

                    }
                });
            }
            catch (Exception e) { }
        }
        #endregion

        //战绩
        void zhanjiCk()
        {
            // Opens the result panel with a scale tween from 0.4 to 1. It shows the base stake and
            // the hall id, and raises iszjck.
            WindowShows.Panel_Result.SetActive(true);
            WindowShows.Panel_Result.GetComponentInChildren<TweenScale>().enabled = true;
            WindowShows.Panel_Result.GetComponentInChildren<TweenScale>().Reset();
            WindowShows.Panel_Result.GetComponentInChildren<TweenScale>().from = new Vector3(0.4f, 0.4f, 0.4f);
            WindowShows.Panel_Result.GetComponentInChildren<TweenScale>().to = new Vector3(1, 1, 1);
            SoundButton(WindowShows.Panel_Result);
            WindowShows.HallDe.text = "底注：" + datDe;
            WindowShows.HallName.text = "大厅：" + datNumber;
            iszjck = true;
        }
        /// <summary>
        /// oneScore to fourScore move the score popup above the column for result rows 0 to 3, then
        /// fill it from that row.
        /// </summary>
        void oneScore()
        {
            WindowShows.scoreWindow.SetActive(true);
            WindowShows.scoreWindow.transform.localPosition = new Vector3(-287.9f, 6f, -10f);
            getScoreRusult(0);
        }
        void twoScore()
        {
            WindowShows.scoreWindow.SetActive(true);
            WindowShows.scoreWindow.transform.localPosition = new Vector3(-97.8f, 6f, -10f);
            getScoreRusult(1);
        }
        void threeScore()
        {
            WindowShows.scoreWindow.SetActive(true);
            WindowShows.scoreWindow.transform.localPosition = new Vector3(92.62f, 6f, -10f);
            getScoreRusult(2);
        }
        void fourScore()
        {
            WindowShows.scoreWindow.SetActive(true);
            WindowShows.scoreWindow.transform.localPosition = new Vector3(282.725f, 6f, -10f);
            getScoreRusult(3);
        }
        /// <summary>
        /// Fills the popup from omj.endScore[_index], so it needs a round result with at least
        /// _index + 1 rows. Profit, chicken count and participation are shown with "+", the
        /// multiplier with "x", and the total as it is.
        /// </summary>
        void getScoreRusult(int _index)
        {
            EndMj em = (EndMj)omj.endScore[_index];
            WindowShows.scoreWindow.GetComponentsInChildren<UILabel>()[0].text = "+" + em.yingli;
            WindowShows.scoreWindow.GetComponentsInChildren<UILabel>()[1].text = "+" + em.jiNum;
            WindowShows.scoreWindow.GetComponentsInChildren<UILabel>()[2].text = "+" + em.canyu;
            WindowShows.scoreWindow.GetComponentsInChildren<UILabel>()[3].text = "x" + em.beishu;
            WindowShows.scoreWindow.GetComponentsInChildren<UILabel>()[4].text = em.score.ToString();
            // Hall type 10 labels the values as 功勋 (merit). Any other hall labels them as 积分
            // (points).
            if (daTing == 10)
            {
                WindowShows.scoreWindow.GetComponentsInChildren<UILabel>()[5].text = "功勋说明";
                WindowShows.scoreInfo.GetComponentsInChildren<UILabel>()[0].text = "盈利功勋:";
                WindowShows.scoreInfo.GetComponentsInChildren<UILabel>()[1].text = "捉鸡功勋:";
                WindowShows.scoreInfo.GetComponentsInChildren<UILabel>()[2].text = "参与功勋:";
                WindowShows.scoreInfo.GetComponentsInChildren<UILabel>()[4].text = "总得功勋:";
            }
            else
            {
                WindowShows.scoreWindow.GetComponentsInChildren<UILabel>()[5].text = "积分说明";
                WindowShows.scoreInfo.GetComponentsInChildren<UILabel>()[0].text = "盈利积分:";
                WindowShows.scoreInfo.GetComponentsInChildren<UILabel>()[1].text = "捉鸡积分:";
                WindowShows.scoreInfo.GetComponentsInChildren<UILabel>()[2].text = "参与积分:";
                WindowShows.scoreInfo.GetComponentsInChildren<UILabel>()[4].text = "总得积分:";
            }
            // Resetting the tween before setting its ends replays the pop-in from scale 0.4 on
            // every opening.
            WindowShows.scoreWindow.GetComponent<TweenScale>().enabled = true;
            WindowShows.scoreWindow.GetComponent<TweenScale>().Reset();
            WindowShows.scoreWindow.GetComponent<TweenScale>().from = new Vector3(0.4f, 0.4f, 0.4f);
            WindowShows.scoreWindow.GetComponent<TweenScale>().to = new Vector3(1, 1, 1);
        }
        void closeScoreWindow()
        {
            WindowShows.scoreWindow.SetActive(false);
        }

        //对话表情
        void Liaotian()
        {
            // Toggles the emote panel. Opening it checks Checkbox and unchecks Checkbox2, marks
            // the dialog button in BiaoQDuihua and sets count to 1. Closing it also closes the
            // drop-down, common phrases and emote list.
            if (!WindowShows.Biaoq.activeSelf)
            {
                isduih = true;
                WindowShows.Biaoq.SetActive(true);
                WindowShows.SetWindows.SetActive(false);
                GameObject.Find("Checkbox").GetComponentInChildren<UICheckbox>().isChecked = true;
                GameObject.Find("Checkbox2").GetComponentInChildren<UICheckbox>().isChecked = false;
                BiaoQDuihua.isbuttondh = true;
                count = 1;
            }
            else
            {
                if (WindowShows.Biaoq.activeSelf)
                {
                    WindowShows.Caozuo.SetActive(false);
                    WindowShows.Changyy.SetActive(false);
                    WindowShows.Biaoq.SetActive(false);
                    WindowShows.biaoqing.SetActive(false);
                    count = 0;
                }
            }
        }
        void Cyyu()
        {
            isduih = true;
        }
        void ChongzBG()
        {
            WindowShows.rechargeWindow.SetActive(false);
        }
        void Biaoq()
        {
            isbiaoq = true;
        }
        /// <summary>
        /// Confirm button of the exit dialog. It clears isSend, then sends the exit request, which
        /// leaves the scene on the next frame.
        /// </summary>
        void Shi()
        {
            isSend = false;
            exitButton();
        }
        /// <summary>
        /// Dismisses the replay-failure message, plays the lobby audio again if music is on, sends
        /// exit and loads the lobby scene at once.
        /// </summary>
        void sure()
        {
            WindowShows.enterInfo.SetActive(false);
            if (PlayerPrefs.GetInt("music") == 0)
            {
                GameObject.Find("Audio").GetComponent<AudioSource>().Play();
            }
            isSend = false;
            exitButton();
            Application.LoadLevel(AppData.sceneName);
        }
        /// <summary>
        /// Saves both slider values so that Start and Set read them back on the next visit.
        /// </summary>
        void SetClose()
        {
            PlayerPrefs.SetFloat("musicValue", WindowShows.music.sliderValue);
            PlayerPrefs.SetFloat("soundValue", WindowShows.sound.sliderValue);
            WindowShows.SetWindows.SetActive(false);
        }
        /// <summary>
        /// Cancel or start button of the dialog. After 10 seconds, if the local player is not
        /// ready, it stops the countdown and sends ready. In every case it closes the drop-down and
        /// the dialog.
        /// </summary>
        void Fou()
        {
            if (player1.isReady == 0 && Time.timeSinceLevelLoad >= 10)
            {
                iscs = false;
                readyOK();
            }
            WindowShows.Caozuo.SetActive(false);
            WindowShows.EscTooltip.SetActive(false);
        }
        //下拉菜单退出
        void ExitButton()
        {
            // Opens the same confirm dialog that Escape opens outside the countdown, after closing
            // every chat panel and the drop-down.
            WindowShows.biaoqing.SetActive(false);
            WindowShows.Biaoq.SetActive(false);
            WindowShows.Changyy.SetActive(false);
            count = 0;
            WindowShows.Caozuo.SetActive(false);

            WindowShows.SetWindows.SetActive(false);
            WindowShows.EscTooltip.SetActive(true);
            WindowShows.yes.GetComponentInChildren<UILabel>().text = "确定";
            WindowShows.no.GetComponentInChildren<UILabel>().text = "取消";
            SoundButton(WindowShows.EscTooltip);
            if (isdaMj)
            {
                GameObject.Find("LabelSs").GetComponent<UILabel>().text = "退出将由系统代替随机出牌完成本局哦！";
            }
            else
            {
                GameObject.Find("LabelSs").GetComponent<UILabel>().text = "是否退出游戏大厅";
            }
        }
        void Xiala()
        {
            // Toggles the drop-down menu. Opening it replays its slide-in tween from y 210.
            if (WindowShows.Caozuo.activeSelf)
            {
                WindowShows.Caozuo.SetActive(false);
            }
            else
            {
                WindowShows.Caozuo.SetActive(true);
                SoundButton(WindowShows.Caozuo);
                WindowShows.Caozuo.GetComponent<TweenPosition>().Reset();
                WindowShows.Caozuo.GetComponent<TweenPosition>().enabled = true;
                WindowShows.Caozuo.GetComponent<TweenPosition>().from = new Vector3(0, 210, 0);
            }
        }
        void Set()
        {
            // isSet is raised on every call, even when the exit dialog blocks the settings window.
            isSet = true;
            if (!WindowShows.EscTooltip.activeSelf)
            {
                // Closing the window saves both sliders. Opening it closes the chat panels and the
                // dialog, loads the saved slider values and sets the checkboxes: checked means the
                // stored preference is 1, which means off.
                if (WindowShows.SetWindows.activeSelf)
                {
                    PlayerPrefs.SetFloat("musicValue", WindowShows.music.sliderValue);
                    PlayerPrefs.SetFloat("soundValue", WindowShows.sound.sliderValue);

                    WindowShows.SetWindows.SetActive(false);
                }
                else
                {
                    WindowShows.SetWindows.SetActive(true);
                    WindowShows.biaoqing.SetActive(false);
                    WindowShows.Biaoq.SetActive(false);
                    WindowShows.Changyy.SetActive(false);
                    count = 0;
                    WindowShows.EscTooltip.SetActive(false);
                    WindowShows.music.sliderValue = PlayerPrefs.GetFloat("musicValue");
                    WindowShows.sound.sliderValue = PlayerPrefs.GetFloat("soundValue");
                    if (PlayerPrefs.GetInt("music") == 0)
                    {
                        GameObject.Find("Checkbox1").GetComponent<UICheckbox>().isChecked = false;
                    }
                    else
                    {
                        GameObject.Find("Checkbox1").GetComponent<UICheckbox>().isChecked = true;
                    }
                    if (PlayerPrefs.GetInt("sound") == 0)
                    {
                        GameObject.Find("Checkbox2").GetComponent<UICheckbox>().isChecked = false;
                    }
                    else
                    {
                        GameObject.Find("Checkbox2").GetComponent<UICheckbox>().isChecked = true;
                    }
                }
            }
        }
        /// <summary>
        /// Checked means music off. It pauses the background music and stores 1; unchecking plays
        /// it again and stores 0.
        /// </summary>
        void Check1()
        {
            if (GameObject.Find("Checkbox1").GetComponent<UICheckbox>().isChecked)
            {
                WindowShows.bgmusic.Pause();
                PlayerPrefs.SetInt("music", 1);
            }
            else
            {
                WindowShows.bgmusic.Play();
                PlayerPrefs.SetInt("music", 0);
            }
        }
        /// <summary>
        /// Checked means sound off. It mutes the TXmusic sources, disables the button sounds and
        /// stores 1. Unchecking undoes this at the current sound slider volume and stores 0.
        /// </summary>
        void Check2()
        {
            if (GameObject.Find("Checkbox2").GetComponent<UICheckbox>().isChecked)
            {
                AudioSource[] sources = GameObject.Find("TXmusic").GetComponentsInChildren<AudioSource>();
                for (int i = 0; i < sources.Length; i++)
                {
                    sources[i].mute = true;
                }
                UIButtonSound[] us = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
                for (int j = 0; j < us.Length; j++)
                {
                    us[j].enabled = false;
                }
                PlayerPrefs.SetInt("sound", 1);
            }
            else
            {
                AudioSource[] sources = GameObject.Find("TXmusic").GetComponentsInChildren<AudioSource>();
                for (int i = 0; i < sources.Length; i++)
                {
                    sources[i].mute = false;
                    sources[i].volume = WindowShows.sound.sliderValue;
                }
                UIButtonSound[] us = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
                for (int j = 0; j < us.Length; j++)
                {
                    us[j].enabled = true;
                    us[j].volume = WindowShows.sound.sliderValue;
                }
                PlayerPrefs.SetInt("sound", 0);
            }
        }
        /// <summary>
        /// Applies the sound preference to the button sounds under a panel that has just been
        /// shown. GetComponentsInChildren without includeInactive skips inactive objects, so
        /// Start's pass over Anchor misses panels that were hidden at that time.
        /// </summary>
        public static void SoundButton(GameObject o)
        {
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                UIButtonSound[] us = o.GetComponentsInChildren<UIButtonSound>();
                for (int j = 0; j < us.Length; j++)
                {
                    us[j].enabled = true;
                    us[j].volume = PlayerPrefs.GetFloat("soundValue");
                }
            }
            else
            {
                UIButtonSound[] us = o.GetComponentsInChildren<UIButtonSound>();
                for (int j = 0; j < us.Length; j++)
                {
                    us[j].enabled = false;
                }
            }
        }

        #region 
        /// <summary>
        /// Closes the result panel that zhanjiCk opened.
        /// </summary>
        void BackButton()//关闭战绩窗口
        {
            WindowShows.Panel_Result.SetActive(false);
        }
        /// <summary>
        /// left, right and top toggle the profile panel for player4, player2 and player3. In model
        /// 1 the renji notice is shown instead and no profile is fetched. Otherwise the seat
        /// becomes the target for gifts and friend requests, and its profile is requested.
        /// </summary>
        void left()//点击用户头像
        {
            if (WindowShows.UserXinx.activeSelf)
            {
                WindowShows.UserXinx.SetActive(false);
            }
            else
            {
                if (MainPanel.model == 1)
                {
                    WindowShows.renji.SetActive(true);
                }
                else
                {
                    userID = player4.id;
                    nickname = player4.nickname;
                    thisUser = player4;
                    SeversUser();
                }
            }
        }
        void right()
        {
            if (WindowShows.UserXinx.activeSelf)
            {
                WindowShows.UserXinx.SetActive(false);
            }
            else
            {
                if (MainPanel.model == 1)
                {
                    WindowShows.renji.SetActive(true);
                }
                else
                {
                    userID = player2.id;
                    nickname = player2.nickname;
                    SeversUser();
                    thisUser = player2;
                }
            }
        }
        void top()
        {
            if (WindowShows.UserXinx.activeSelf)
            {
                WindowShows.UserXinx.SetActive(false);
            }
            else
            {
                if (MainPanel.model == 1)
                {
                    WindowShows.renji.SetActive(true);
                }
                else
                {
                    userID = player3.id;
                    nickname = player3.nickname;
                    SeversUser();
                    thisUser = player3;
                }
            }
        }
        #endregion

        #region 赠送礼物
        /// <summary>
        /// Each gift handler sets its prop id (2 to 5) and sends the gift to the player whose
        /// profile is open.
        /// </summary>
        void maotai()
        {
            propId = 2;
            liwuSevers();
        }
        void maojian()
        {
            propId = 5;
            liwuSevers();
        }
        void niurou()
        {
            propId = 4;
            liwuSevers();
        }
        void xianhua()
        {
            propId = 3;
            liwuSevers();
        }
        /// <summary>
        /// Closes the renji notice opened by a seat click in model 1.
        /// </summary>
        void renjibg()
        {
            WindowShows.renji.SetActive(false);
        }
        #endregion

        #region 服务器请求接口
        /// <summary>
        /// Sends a gift to userID. It does nothing while the message label's TweenPosition is
        /// enabled, which the success branch turns on. Either reply's info becomes the next message
        /// text.
        /// </summary>
        void liwuSevers()
        {
            try
            {
                if (!WindowShows.Texts.GetComponent<TweenPosition>().enabled)
                {
                    pclient = PomeloClientUtils.getPclient();
                    JsonObject msg = new JsonObject();
                    msg.Add("friendId", userID);
                    msg.Add("propId", propId);
                    msg.Add("friendName", nickname);
                    msg.Add("playerId", AppData.playerId);
                    pclient.request("area.friendsHandler.sendGift", msg, delegate (JsonObject data)
                    {
                        JsonData json = JsonMapper.ToObject(data.ToString());
                        if ((int)json["code"] == Code.OK)
                        {
                            isChenggzs = true;
                        }
                        else
                        {
                            sbZhengs = true;
                        }
                        zsLable = (string)json["info"];
                    });
                }
            }
            catch (Exception e) { }
        }
        #endregion

        #region 邀请好友
        /// <summary>
        /// Closes the gift panel.
        /// </summary>
        void Jiahaoyou()
        {
            WindowShows.LiwuPanel.SetActive(false);
        }
        #endregion

        #region 赠送物品数量框
        /// <summary>
        /// Toggles the gift panel. Opening it closes the invite dialog, clears the stock list and
        /// requests it again. An empty propData leaves the panel closed, because iszengs is raised
        /// only when at least one entry arrives.
        /// </summary>
        void ZengSonglw()
        {
            try
            {
                WindowShows.Texts.GetComponent<UILabel>().text = "请选择以下物品赠送：";
                if (WindowShows.LiwuPanel.activeSelf)
                {
                    WindowShows.LiwuPanel.SetActive(false);
                }
                else
                {
                    WindowShows.Yaoyu.SetActive(false);
                    liwuges = new ArrayList();
                    pclient = PomeloClientUtils.getPclient();
                    JsonObject msg = new JsonObject();
                    msg.Add("playerId", AppData.playerId);
                    pclient.request("area.friendsHandler.getGift", msg, delegate (JsonObject data)
                    {
                        string jsonStr = data.ToString();
                        Debuger.Log("jsonStr3: " + jsonStr);
                        JsonData json = JsonMapper.ToObject(jsonStr);
                        if ((int)json["code"] == Code.OK)
                        {
                            JsonData propDatas = json["propData"];
                            if (propDatas.Count > 0)
                            {
                                for (int i = 0; i < propDatas.Count; i++)
                                {
                                    Gife g = new Gife();
                                    g.id = (int)propDatas[i]["id"];
                                    g.cnt = (int)propDatas[i]["cnt"];
                                    liwuges.Add(g);
                                }
                                iszengs = true;
                            }
                        }
                    });
                }
            }
            catch (Exception e) { }
        }
        /// <summary>
        /// Requests the profile of userID. The reply fills level, record and gift counts, and
        /// raises isPlayerUsers so Update opens the panel.
        /// </summary>
        void SeversUser()
        {
            try
            {
                pm = new PlayerMessage();
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("playerId", userID);
                pclient.request("area.playerHandler.getPlayerInfo", msg, delegate (JsonObject data)
                {
                    string jsonStr = data.ToString();
                    Debuger.Log("jsonStr2: " + jsonStr);
                    JsonData json = JsonMapper.ToObject(jsonStr);
                    if ((int)json["code"] == Code.OK)
                    {
                        JsonData playerInfos = json["playerInfo"];
                        pm.playerInfo.level = (int)playerInfos["level"];
                        pm.playerInfo.loss = (int)playerInfos["loss"];
                        pm.playerInfo.draw = (int)playerInfos["draw"];
                        pm.playerInfo.win = (int)playerInfos["win"];
                        JsonData activeIds = json["active"];
                        if (activeIds.Count > 0)
                        {
                            // A seat's honor list is filled only while it is empty, so the first
                            // profile read for that seat is kept for the rest of the scene.
                            if (userID == player2.id && rightActive.Count <= 0)
                            {
                                for (int i = 0; i < activeIds.Count; i++)
                                {
                                    rightActive.Add((int)activeIds[i]);
                                }
                            }
                            if (userID == player3.id && topActive.Count <= 0)
                            {
                                for (int i = 0; i < activeIds.Count; i++)
                                {
                                    topActive.Add((int)activeIds[i]);
                                }
                            }
                            if (userID == player4.id && leftActive.Count <= 0)
                            {
                                for (int i = 0; i < activeIds.Count; i++)
                                {
                                    leftActive.Add((int)activeIds[i]);
                                }
                            }
                        }
                        JsonData gifts = json["gift"];
                        if (gifts.Count > 0)
                        {
                            for (int j = 0; j < gifts.Count; j++)
                            {
                                pm.gift.Add((int)gifts[j]);
                            }
                        }
                        isPlayerUsers = true;
                    }
                });
            }
            catch (Exception e) { }
        }
        #endregion

        #region 好友信息处理
        /// <summary>
        /// Closes the innermost open panel: the invite dialog first, then the gift panel, and
        /// otherwise the profile panel.
        /// </summary>
        void UserXinxbutton()
        {
            if (WindowShows.LiwuPanel.activeSelf || WindowShows.Yaoyu.activeSelf)
            {
                if (WindowShows.Yaoyu.activeSelf)
                {
                    WindowShows.Yaoyu.SetActive(false);
                    type = 0;
                }
                else
                {
                    WindowShows.LiwuPanel.SetActive(false);
                }
            }
            else
            {
                WindowShows.UserXinx.SetActive(false);
            }

        }
        /// <summary>
        /// Yes button of the invite dialog. It sends the friend request again with type 1.
        /// </summary>
        void YesShiyyaoyu()
        {
            type = 1;
            JiahaoyouButton();
        }
        /// <summary>
        /// No button of the invite dialog. It closes the dialog and resets type to 0.
        /// </summary>
        void NoShiyyaoyu()
        {
            WindowShows.Yaoyu.SetActive(false);
            type = 0;
        }
        /// <summary>
        /// With the invite dialog open and type 0, it only closes the dialog. Otherwise it closes
        /// the gift panel and sends addFriends for thisUser with the profile's level. The reply's
        /// info and status drive the dialog that Update opens.
        /// </summary>
        void JiahaoyouButton()
        {
            try
            {
                if (WindowShows.Yaoyu.activeSelf && type == 0)
                {
                    WindowShows.Yaoyu.SetActive(false);
                    type = 0;
                }
                else
                {
                    WindowShows.LiwuPanel.SetActive(false);
                    pclient = PomeloClientUtils.getPclient();
                    JsonObject msg = new JsonObject();
                    msg.Add("friendId", thisUser.id);
                    msg.Add("roleId", thisUser.roleId);
                    msg.Add("nickname", thisUser.nickname);
                    msg.Add("level", pm.playerInfo.level);
                    msg.Add("type", type);
                    msg.Add("playerId", AppData.playerId);
                    pclient.request("area.friendsHandler.addFriends", msg, delegate (JsonObject data)
                    {
                        string jsonStr = data.ToString();
                        Debuger.Log("jsonStr3: " + jsonStr);
                        JsonData json = JsonMapper.ToObject(jsonStr);
                        if ((int)json["code"] == Code.OK)
                        {
                            strInfo = (string)json["info"];
                            status = 1;
                        }
                        else if ((int)json["code"] == 300)
                        {
                            strInfo = (string)json["info"];
                            status = 2;
                        }
                        else if ((int)json["code"] == Code.FAIL)
                        {
                            strInfo = (string)json["info"];
                            status = 3;
                        }
                        isYaoyu = true;
                    });
                }
            }
            catch (Exception e) { }
        }
        #endregion

        /// <summary>
        /// Hands the currently tapped card to CardClick.Severs.
        /// </summary>
        void outCard()
        {
            CardClick.Severs(CardClick.tappedCard);
        }

        #region 充值
        /// <summary>
        /// recharge1 to recharge4 save item index 0 to 3 for the order text and ask the server for
        /// a trade number with type 1 to 4.
        /// </summary>
        void recharge1()
        {
            index = 0;
            getOutTradeNo(1);
        }

        void recharge2()
        {
            index = 1;
            getOutTradeNo(2);
        }

        void recharge3()
        {
            index = 2;
            getOutTradeNo(3);
        }

        void recharge4()
        {
            index = 3;
            getOutTradeNo(4);
        }

        #region 获取充值支付需要的订单信息
        /// <summary>
        /// Asks the server for a trade number and callback address. Only a Code.OK reply stores
        /// them and raises isGetTradeNo, and Update then calls BuyJinBi.
        /// </summary>
        private void getOutTradeNo(int type)
        {
            Debuger.Log("====trade no====");
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("type", type);
                msg.Add("playerId", AppData.playerId);
                pclient.request("area.payHandler.getOutTradeNo", msg, delegate (JsonObject data)
                {
                    string jsonStr = data.ToString();
                    JsonData json = JsonMapper.ToObject(jsonStr);
                    Debuger.Log("jsonStr: " + jsonStr);
                    if ((int)json["code"] == Code.OK)
                    {
                        tradeNo = (string)json["out_trade_no"];
                        callbackUrl = (string)json["callUrl"];
                        isGetTradeNo = true;
                    }
                });
            }
            catch (Exception e)
            {
            }
        }
        #endregion

        #region 支付操作
        /// <summary>
        /// 充值
        /// </summary>
        /// <param name="index">道具编号</param>
        private void BuyJinBi(int index)
        {
            // An empty order string, which createOrderInfo returns when no trade number is stored,
            // is only logged and starts no payment.
            string sign = createOrderInfo(index, tradeNo, callbackUrl);
            Debuger.Log("=======Start=======" + sign);
            if (sign != string.Empty)
            {
                StringUtil.BuyByAlipay(sign);
            }
            else
            {
                Debuger.Log("订单信息有误");
            }
        }
        /// <summary>
        /// 生成订单信息参数
        /// </summary>
        /// <param name="index">编号</param>
        /// <param name="tradeNo">交易订单号</param>
        /// <param name="callbackUrl">回调地址</param>
        /// <returns></returns>
        private string createOrderInfo(int index, string tradeNo, string callbackUrl)
        {
            // Builds the order as key="value" pairs joined by "&", with item text and price looked
            // up by index. With trade number T1 and price 6 it reads
            // partner="…"&seller="…"&out_trade_no="T1"&…&total_fee="6"&notify_url="…".
            string orderInfo = string.Empty;
            if (tradeNo != string.Empty)
            {
                Items item = new Items();
                item = InitDataUtil.getItemsInfo(index);
                orderInfo = "partner=" + "\"" + "PARTNER_ID_PLACEHOLDER" + "\"";
                orderInfo += "&";
                orderInfo += "seller=" + "\"" + "PARTNER_ID_PLACEHOLDER" + "\"";
                orderInfo += "&";
                orderInfo += "out_trade_no=" + "\"" + tradeNo + "\"";
                orderInfo += "&";
                orderInfo += "subject=" + "\"" + item.subject + "\"";
                orderInfo += "&";
                orderInfo += "body=" + "\"" + item.body + "\"";
                orderInfo += "&";
                orderInfo += "total_fee=" + "\"" + item.price + "\"";
                orderInfo += "&";
                orderInfo += "notify_url=" + "\"" + callbackUrl + "\"";
            }
            return orderInfo;
        }
        #endregion

        #region 支付结果
        /// <summary>
        /// Handles the payment result. Only the flag "yes" asks the server for the top-up record of
        /// the stored trade number. A Code.OK reply stores the new bean count, and Update shows it
        /// in the local player's label.
        /// </summary>
        private void updateJinBi(string flag)
        {
            try
            {
                if (flag == "yes")
                {
                    Debuger.Log("充值成功...");
                    pclient = PomeloClientUtils.getPclient();
                    JsonObject msg = new JsonObject();
                    msg.Add("outTradeNo", tradeNo);
                    msg.Add("playerId", AppData.playerId);
                    pclient.request("area.payHandler.getRecgInfo", msg, delegate (JsonObject data)
                    {
                        string jsonStr = data.ToString();
                        JsonData json = JsonMapper.ToObject(jsonStr);
                        Debuger.Log("jsonStr: " + jsonStr);
                        if ((int)json["code"] == Code.OK)
                        {
                            doudou = (int)json["douNum"];
                            isUpdate = true;
                        }
                    });
                }
                else
                {
                    Debuger.Log("充值失败...");
                }
            }
            catch (Exception e)
            {
            }
        }
        #endregion
        #endregion
    }
}
