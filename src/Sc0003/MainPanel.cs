/*
 * Runs the main menu scene: Start caches every UI object by name and hides the popups, then timers
 * poll a Pomelo server and Update turns each reply into UI changes. Every request is sent from a
 * plain method, and its callback only stores fields and raises a bool flag. Update checks each
 * flag on a later frame, clears it, and then shows windows, fills labels and switches colliders.
 * Room actions (open, search, enter) send a changeArea, optional entryArea, then action request
 * chain, repeated by InvokeRepeating until Update cancels it on a result flag. A 3-second
 * heartbeat holds off a reconnect that Update starts after 8 seconds without a reply, and player
 * data, notices, sign-in state and the unread badge refresh every 15 seconds.
 */
using Pomelo.DotNetClient;
using SimpleJson;
using System;
using System.Linq;
using UnityEngine;
using Lantatix.Utils;
using Lantatix.Model;
using LitJson;
using Lantatix.Sc0036;
using Lantatix.Sc0043;
using Lantatix.Sc0006;

namespace Lantatix.Sc0003
{
    /// <summary>
    /// Unity component for the main menu scene. Its fields fall into two groups: UI references
    /// cached once in Start, and result values plus flags that the server callbacks write and
    /// Update consumes once.
    /// </summary>
    public class MainPanel : MonoBehaviour
    {
        /// <summary>
        /// Client handle. Every request method fetches it again from PomeloClientUtils.getPclient()
        /// before sending, so a client replaced by reconnection is picked up on the next request.
        /// </summary>
        private PomeloClient pclient;
        private UILabel labelBeans;
        private UISprite myHead;

        /// <summary>
        /// Hall and play mode sent by changeArea, openRoom, searchRoom and entryDesk. They are
        /// static, so they keep their last values across scene loads. The hall buttons and several
        /// server replies overwrite them.
        /// </summary>
        public static int hallId = 1;
        public static int model = 1;
        /// <summary>
        /// Sent as the openRoom type: 1 for the first request from openRoom, and 2 once the player
        /// confirms in userDouPay while type is 1.
        /// </summary>
        private static int OpenRoomtype = 1;
        /// <summary>
        /// Desk sent by entryDesk. Before any reply it is the default shown here. Replies from
        /// searchRoom, openRoom and whetherEntry (code 100) replace it.
        /// </summary>
        private String deskNum = "00000";

        private UILabel myNickname;
        private UISprite vip;
        private UISprite rankSprint;

        private String version = String.Empty;
        /// <summary>
        /// Raised by a successful getPlayerInfo reply. Update clears it, then refreshes beans,
        /// online count, notice popups, the marquee and the unread badge.
        /// </summary>
        private bool isOk = false;
        private GameObject selectBeans;
        private GameObject beansWindow;
        private UILabel enterInfo;
        private UILabel loggerMsg;

        //click exit button display exitwindow sc0003
        private GameObject outWindow;
        /// <summary>
        /// Buttons inside outWindow. Update shows either outOk alone, for a plain message, or
        /// outMakeSuer with outColse, when the result waits for the player's choice.
        /// </summary>
        private GameObject outMakeSuer;
        private GameObject outColse;
        private GameObject outOk;
        private GameObject outTopMenu;

        //找房间 sc0003
        private GameObject seacherRoom;
        //此房间号
        private UIInput roomNum;
        //创建房间结果输出
        private bool openRoomOk = false;
        /// <summary>
        /// Open-room results: openRoomFail for code 300 and infoOpenRoom for code 400. Update
        /// clears each one and stops the getRoom repeat.
        /// </summary>
        private bool openRoomFail = false;
        private bool infoOpenRoom = false;

        private GameObject button_openRoom;
        private GameObject button_searchRoom;
        /// <summary>
        /// Search results from searchRoom. searchOk is the OK code and searchFail is code 300;
        /// Update stops the getSearchRoom repeat for either.
        /// </summary>
        private bool searchOk = false;
        private bool searchFail = false;

        private UILabel seachRoomMsg;

        /// <summary>
        /// Raised for any searchRoom code other than OK and 300. Update handles it in the same
        /// block as searchFail.
        /// </summary>
        private bool severError = false;

        // 设置界面参数
        private GameObject setWindow;
        private UILabel username;
        private UIInput password;
        private UIInput agePW;
        private UIInput nickname;
        private UISlider sliderMusic;
        private UISlider sliderSound;
        private bool isUpdateOk = false;
        private bool isUpdateFail = false;
        private UILabel setMessage;
        /// <summary>
        /// Chooses the userDouPay branch: openRoom sets it to 1, and a successful open or search
        /// sets it to 2. Because it is static, it keeps its value across scene loads.
        /// </summary>
        private static int type = 0;

        // 背景音乐
        private GameObject bgAudio;
        private GameObject spMusic;
        private GameObject spSound;

        /// <summary>
        /// Raised when the entryDesk request succeeds. Update then records the scene name and loads
        /// Sc0005.
        /// </summary>
        private bool isPass = false;
        // 进入房间失败原因
        private bool isFailed = false;
        // 显示问题信息
        private String message;

        private UILabel nowTime;

        private GameObject goGrid1;
        private GameObject goGrid2;

        //签到界面
        private GameObject signWindow;
        /// <summary>
        /// Sign-in state from the initSign reply. Update passes contSignTimes, isSign and
        /// isOpenDraw to showSign when isInitSign is raised.
        /// </summary>
        private int contSignTimes;
        private int totlaSignTimes;
        private int todayScore;
        private int isSign;
        private int isOpenDraw;
        private bool isInitSign = false;
        private UILabel signMessage;
        private int signScore;
        private bool isUpdateSign = false;

        private GameObject font;
        private bool isHight = false;
        private GameObject signButton;

        private GameObject backgroundWinow;

        private UILabel onlineNum;
        private int onlinePer;

        private static int connectTimes = 0;

        private GameObject loading;
        /// <summary>
        /// Loading-dot step, cycling 0 to 3 every half second. It is static, so a reopened loading
        /// panel continues from the last step.
        /// </summary>
        private static int dotNum = 0;

        private static int openNum = 0;

        private GameObject dot1;
        private GameObject dot2;
        private GameObject dot3;

        private GameObject webWindow;
        private UILabel webLabel;

        /// <summary>
        /// Counts consecutive frames whose connection status reads 500, so the timer restart in
        /// Update runs only on the first such frame.
        /// </summary>
        private static int connect = 0;

        private UILabel labelModel;

        /// <summary>
        /// isQiandao from getPlayerInfo. A value of 0 makes each successful refresh call
        /// updateSign.
        /// </summary>
        private int isQiandao;

        /// <summary>
        /// Starts true so that neither notice popup can appear before the first getPlayerInfo reply
        /// sets it from the server.
        /// </summary>
        private bool isMatchQD = true;
        private bool isChat = false;

        private GameObject quitWindow;

        private String notice;

        private UILabel label_gg;


        /// <summary>
        /// Three outcomes of whetherEntry: isWhetherEntry for OK, noWhetherEntry for an
        /// unrecognised code, and isEntry for code 100.
        /// </summary>
        private bool isWhetherEntry = false;
        private bool noWhetherEntry = false;

        private bool isEntry = false;
        /// <summary>
        /// Set while outWindow is asking to enter the desk named by a whetherEntry code-100 reply.
        /// It steers userDouPay to call entryDesk, and closeOutWindow clears it.
        /// </summary>
        private bool enterScene = false;

        /// <summary>
        /// Unread count from getPlayerInfo. Update turns it into one or two digit sprites on the
        /// badge. It is static.
        /// </summary>
        private static int noReadInfo = 0;

        private GameObject Button_hnit;

        private GameObject NumKu;
        private UISprite Num;
        private UISprite Num1;

        private bool isOpenMatch;



        private GameObject matchSign;
        private UILabel NoticeInfo;
        private UILabel quickLabel;
        private UILabel noLabel;
        private bool isCloseSign = false;

        private string[] noticeArr;
        private int noticeNum;

        /// <summary>
        /// The last type-2 entry in the outNotice list. It drives the first popup, which
        /// isUpdateVersion and AppData.matchSing gate.
        /// </summary>
        private Notice notice2;

        /// <summary>
        /// Becomes true once the notice2 popup is answered by either button, so later refreshes do
        /// not show it again.
        /// </summary>
        private bool isUpdateVersion = false;

        /// <summary>
        /// The last type-3 entry in the outNotice list. It is shown once per noticVersion on this
        /// device, and its button links can name a scene to load.
        /// </summary>
        private Notice notice3;

        /// <summary>
        /// Public static flag set true by onDraw and onRotaryTable and false by four and Start,
        /// before scene Sc0043 loads.
        /// </summary>
        public static bool isChouj = false;

        /// <summary>
        /// Counts successful refreshes. At 1 the marquee text and tween are applied; at 15 it wraps
        /// back to 0.
        /// </summary>
        private int getInfoTimes = 0;

        private bool isVersionUp;

        /// <summary>
        /// Notice version from the server. It is compared with the PlayerPrefs key "notice", so
        /// notice3 shows only when the version is new on this device.
        /// </summary>
        private int noticVersion;

        /// <summary>
        /// Time.timeSinceLevelLoad of the last heartbeat reply or reconnect attempt. Update
        /// reconnects once 8 seconds pass with neither.
        /// </summary>
        private double runTime = 0;
        /// <summary>
        /// Raised by every heartbeat reply, whatever its code. Update clears it and moves runTime
        /// forward, which postpones the reconnect.
        /// </summary>
        private bool isRun = false;



        /// <summary>
        /// Runs once when the scene loads. It applies the saved sound settings, caches the UI
        /// objects, and hides the popups. Then it starts the player refresh and the heartbeat and
        /// sends one updateSign request.
        /// </summary>
        void Start()
        {

            isChouj = false;

            // Button click sounds get the saved soundValue volume. PlayerPrefs.GetFloat returns 0
            // when the key was never saved, so a fresh install starts with silent button clicks.
            UIButtonSound[] buttonSounds = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
            for (int i = 0; i < buttonSounds.Length; i++)
            {
                buttonSounds[i].volume = PlayerPrefs.GetFloat("soundValue");
            }

            bgAudio = GameObject.Find("Audio");

            // Background music takes the saved musicValue volume. This only sets the volume; the
            // mute flag is applied by OnJingyinMusic.
            bgAudio.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("musicValue");

            UIButtonSound[] sounds = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
            // A saved sound flag of 1 disables every button sound under Anchor. Any other value
            // enables them, including the default 0 when nothing was saved.
            if (PlayerPrefs.GetInt("sound") == 1)
            {
                for (int i = 0; i < sounds.Length; i++)
                {
                    sounds[i].enabled = false;
                }
            }
            else
            {
                for (int i = 0; i < sounds.Length; i++)
                {
                    sounds[i].enabled = true;
                }
            }


            goGrid1 = GameObject.Find("GoGrid1");

            labelBeans = GameObject.Find("Label_Beans").GetComponent<UILabel>();
            myHead = GameObject.Find("MyHead").GetComponent<UISprite>();
            myNickname = GameObject.Find("nickname").GetComponent<UILabel>();

            beansWindow = GameObject.Find("Panel_selectBeans");
            seacherRoom = GameObject.Find("seacherRoom");
            seachRoomMsg = GameObject.Find("seachRoomMsg").GetComponent<UILabel>();
            roomNum = GameObject.Find("Input_room").GetComponent<UIInput>();

            button_openRoom = GameObject.Find("Button_openRoom");

            // Sc0003界面
            outWindow = GameObject.Find("outWindow");
            outColse = GameObject.Find("outWindow/Button_colse");
            outMakeSuer = GameObject.Find("outWindow/Button_makeSuer");
            outOk = GameObject.Find("outWindow/Button_OK");
            enterInfo = GameObject.Find("Label_message").GetComponent<UILabel>();
            loggerMsg = GameObject.Find("message_logger").GetComponent<UILabel>();
            // GameObject.Find returns only active objects, so every window is looked up first and
            // hidden afterwards. Moving a SetActive(false) above its Find would leave that field
            // null.
            outWindow.SetActive(false);
            beansWindow.SetActive(false);
            outTopMenu = GameObject.Find("Out_grid");
            outTopMenu.SetActive(false);

            // 设置界面
            setWindow = GameObject.Find("SetWindow");
            username = GameObject.Find("Input_username").GetComponent<UILabel>();
            password = GameObject.Find("Input_password").GetComponent<UIInput>();
            agePW = GameObject.Find("Input_agiePW").GetComponent<UIInput>();
            nickname = GameObject.Find("Input_nickname").GetComponent<UIInput>();
            sliderMusic = GameObject.Find("Slider_music").GetComponent<UISlider>();
            sliderSound = GameObject.Find("Slider_sound").GetComponent<UISlider>();
            setMessage = GameObject.Find("setMessage").GetComponent<UILabel>();

            spMusic = GameObject.Find("sp_music");
            spSound = GameObject.Find("sp_sound");

            // The sliders start at the saved volumes. Update applies the music slider live only
            // while the settings window is open.
            sliderMusic.sliderValue = PlayerPrefs.GetFloat("musicValue");
            sliderSound.sliderValue = PlayerPrefs.GetFloat("soundValue");


            // The mute markers start hidden. onSetting sets them from the saved music and sound
            // flags each time the settings window opens.
            spMusic.SetActive(false);
            spSound.SetActive(false);

            setWindow.SetActive(false);

            nowTime = GameObject.Find("nowTime").GetComponent<UILabel>();


            // The head sprite name is "head" followed by the role id; for example, roleId 3
            // selects sprite "head3".
            myHead.spriteName = "head" + AppData.roleId;

            // signWindow
            signWindow = GameObject.Find("Panel_signWindow");
            signMessage = GameObject.Find("signMessage").GetComponent<UILabel>();
            font = GameObject.Find("fontUp");
            signButton = GameObject.Find("Button_sign");
            signWindow.SetActive(false);

            backgroundWinow = GameObject.Find("BackgroundWinow");

            dot1 = GameObject.Find("Sprite_dot1");
            dot2 = GameObject.Find("Sprite_dot2");
            dot3 = GameObject.Find("Sprite_dot3");
            loading = GameObject.Find("Panel_Loading");


            loading.SetActive(false);

            webWindow = GameObject.Find("webWindow");
            webLabel = GameObject.Find("LoginMag/webLabel").GetComponent<UILabel>();
            webWindow.SetActive(false);


            onlineNum = GameObject.Find("Label_num").GetComponent<UILabel>();

            // Setting screenCanDarken to false keeps the device screen from dimming while this
            // scene runs.
            iPhoneSettings.screenCanDarken = false;

            quitWindow = GameObject.Find("quitWindow");
            quitWindow.SetActive(false);



            label_gg = GameObject.Find("Label_gg").GetComponent<UILabel>();


            Button_hnit = GameObject.Find("Button_hnit");
            Num = GameObject.Find("Num").GetComponent<UISprite>();
            // The unread badge parts stay hidden until a refresh reports a non-zero noReadInfo.
            Num.enabled = false;
            Num1 = GameObject.Find("Num1").GetComponent<UISprite>();
            Num1.enabled = false;
            NumKu = GameObject.Find("NumKu");
            NumKu.SetActive(false);

            Button_hnit.SetActive(false);



            matchSign = GameObject.Find("MatchSign");
            NoticeInfo = GameObject.Find("NoticeInfo").GetComponent<UILabel>();
            quickLabel = GameObject.Find("Button_quick/Label").GetComponent<UILabel>();
            noLabel = GameObject.Find("Button_on/Label").GetComponent<UILabel>();
            matchSign.SetActive(false);
            connectTimes = 0;

            // With a delay of 0, InvokeRepeating sends getPlayerInfo at once and then every 15
            // seconds. Update cancels and restarts this timer when the connection status turns
            // 500.
            InvokeRepeating("getPlayerInfo", 0f, 15);
            myHead.spriteName = "head" + AppData.roleId;
            // Shows the cached AppData values right away. The first getPlayerInfo reply overwrites
            // them.
            myNickname.text = AppData.nickname;
            labelBeans.text = AppData.douNum.ToString();

            // zhuoli is the 3-second heartbeat. Each reply raises isRun, which keeps postponing
            // the reconnect in Update.
            InvokeRepeating("zhuoli", 0f, 3);

            // Requests updateSign once at load. Its reply stores today's sign score in
            // AppData.signScore, which the Escape quit prompt reads.
            updateSign();
        }
        /// <summary>
        /// Runs every frame. It watches the connection status and consumes each result flag raised
        /// by the callbacks. It also updates the clock, the live music volume and the back-key
        /// prompt, and schedules reconnects. Each flag block clears its flag first, so its UI work
        /// runs once per reply.
        /// </summary>
        void Update()
        {
            // Example: status reads 500 for three frames. connect becomes 1 and the 15-second
            // refresh restarts from zero; at 2 and 3 nothing happens. Any other status resets
            // connect, so the next 500 restarts the timer again.
            if (PomeloClientUtils.status == 500)
            {
                connect++;
                if (connect == 1)
                {
                    connectTimes = 0;
                    CancelInvoke("getPlayerInfo");
                    InvokeRepeating("getPlayerInfo", 0f, 15);
                }
            }
            else
            {
                connect = 0;
            }

            // Applies a successful getPlayerInfo reply. Beans, online count, popups, sign state,
            // marquee and badge are all refreshed here.
            if (isOk)
            {
                isOk = false;
                closeLoading();
                webWindow.SetActive(false);
                labelBeans.text = AppData.douNum.ToString();
                onlineNum.text = "当前在线人数:  " + onlinePer.ToString();

                // notice2 shows only when the match sign-up is not yet done (both the local
                // AppData.matchSing and the server's isMatchQD are false) and the player has not
                // answered notice2.
                if (!AppData.matchSing && !isMatchQD && notice2 != null && !isUpdateVersion)
                {
                    matchSign.SetActive(true);
                    signWindow.SetActive(false);
                    isCloseSign = true;
                    NoticeInfo.text = notice2.content;
                    quickLabel.text = notice2.leftButtonText;
                    noLabel.text = notice2.rightButtonText;

                }
                else if (!isMatchQD && notice3 != null && noticVersion != PlayerPrefs.GetInt("notice") && !AppData.username.Equals(PomeloClientUtils.macUrl))
                {
                    // notice3 goes in the same popup, but only for a noticVersion unseen on this
                    // device and never for the account whose username equals
                    // PomeloClientUtils.macUrl.
                    matchSign.SetActive(true);
                    signWindow.SetActive(false);
                    isCloseSign = true;
                    NoticeInfo.text = notice3.content;
                    quickLabel.text = notice3.leftButtonText;
                    noLabel.text = notice3.rightButtonText;
                    // Saving noticVersion means notice3 shows once per version. A later reply with
                    // a new noticVersion shows it again.
                    PlayerPrefs.SetInt("notice", noticVersion);
                }

 
                // An isQiandao of 0 sends another updateSign on this refresh, and keeps doing so
                // on every refresh while the server reports 0.
                if (isQiandao == 0)
                {
                    updateSign();
                }

                // Example: the first successful refresh makes getInfoTimes 1 and loads the
                // marquee. The 15th resets it to 0, so the 16th makes it 1 again and reloads the
                // notice text.
                getInfoTimes++;
                if (getInfoTimes == 1)
                {
                    label_gg.text = notice;

                    // Width estimate is characters times the label's x scale. For example, 30
                    // characters at scale 20 give 600, so the tween runs from x 200 to x −200.
                    float textWidth = label_gg.text.Length * label_gg.transform.localScale.x;
                    Debuger.Log("ddddd" + textWidth + "aaaaa" + label_gg.text.Length);

                    label_gg.transform.transform.GetComponent<TweenPosition>().from.x = textWidth / 3;
                    label_gg.transform.transform.GetComponent<TweenPosition>().to.x = -textWidth / 3;
                    // This is integer arithmetic. 30 characters give 750 / 100 = 7 seconds, with
                    // the half second dropped; fewer than 4 characters give a duration of 0.
                    label_gg.transform.transform.GetComponent<TweenPosition>().duration = label_gg.text.Length * 25 / 100;

                }
                if (getInfoTimes == 15)
                {
                    getInfoTimes = 0;
                }

                // A count of 0 hides the badge and its button; any other count shows them.
                if (noReadInfo == 0)
                {
                    NumKu.SetActive(false);
                    Num.enabled = false;
                    Button_hnit.SetActive(false);
                }
                else
                {
                    Button_hnit.SetActive(true);
                    NumKu.SetActive(true);
                    Num.enabled = true;

                    if (isVersionUp) {
                        noReadInfo--;

                    }
                    // Example: 7 shows sprite "7" at (33, 26) and hides Num1. 23 moves Num to (26,
                    // 26) with sprite "2" and shows Num1 as "3".
                    if (noReadInfo < 10)
                    {
                        Num.transform.localPosition = new Vector3(33, 26, 0);
                        Num.spriteName = "" + noReadInfo;
                        Num1.enabled = false;
                    }
                    else
                    {
                        Num.transform.localPosition = new Vector3(26, 26, 0);
                        Num.spriteName = "" + noReadInfo / 10;
                        Num1.enabled = true;
                        Num1.spriteName = "" + noReadInfo % 10;
                    }
                }

                // Runs after the notice branches, so for the macUrl account the registration
                // prompt replaces any notice text. It is reasserted on every successful refresh.
                if (AppData.username.Equals(PomeloClientUtils.macUrl))
                {

                    matchSign.SetActive(true);
                    signWindow.SetActive(false);
                    isCloseSign = true;
                    NoticeInfo.text = "亲，快速试玩帐号不可进行比赛和抽奖，请注册帐号再来吧，还有50000豆赠送哦！";
                    quickLabel.text = "立即注册";
                    noLabel.text = "暂不注册";
                }

            }

            // Refreshes the clock label once every 30 frames, on frames where frameCount % 30
            // equals 1.
            if ((Time.frameCount % 30) == 1)
            {
                nowTime.text = DateTime.Now.ToString("HH:mm");
            }

            // While settings are open, the music slider drives the volume live. The value is saved
            // to PlayerPrefs only when onSetSubmin gets past validation.
            if (setWindow.activeSelf)
            {
                bgAudio.GetComponent<AudioSource>().volume = sliderMusic.sliderValue;
            }

            // The back key opens the quit prompt. When AppData.signScore is above 0, the prompt
            // includes today's sign score, for example 20.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                quitWindow.SetActive(true);

                if (AppData.signScore > 0)
                {
                    // The prompt is the third UILabel found under quitWindow, so reordering that
                    // window's children changes which label is written.
                    quitWindow.GetComponentsInChildren<UILabel>()[2].text = "今日签到获得" + AppData.signScore + "积分\n确定退出游戏？";
                }
                else
                {
                    quitWindow.GetComponentsInChildren<UILabel>()[2].text = "确定退出游戏？";
                }


                // All colliders under Anchor are disabled first, and then the quit window's
                // colliders are enabled. This order keeps the quit buttons clickable even if the
                // window sits under Anchor.
                BoxCollider[] anchorColliders = GameObject.Find("Anchor").GetComponentsInChildren<BoxCollider>();
                for (int i = 0; i < anchorColliders.Length; i++)
                {
                    anchorColliders[i].enabled = false;
                }
                BoxCollider[] quitColliders = quitWindow.GetComponentsInChildren<BoxCollider>();
                for (int i = 0; i < quitColliders.Length; i++)
                {
                    quitColliders[i].enabled = true;
                }
            }

            if (isPass)
            {
                isPass = false;
                // The current scene name is stored in AppData.sceneName before leaving, as most of
                // the scene jumps below also do.
                AppData.sceneName = Application.loadedLevelName;
                Application.LoadLevel("Sc0005");
            }
            // 进入房间失败
            if (isFailed)
            {
                // Cancelling entryDesk stops the 3- or 4-second retries. Without this, the entry
                // request would keep being resent behind the error window.
                isFailed = false;
                closeLoading();
                CancelInvoke("entryDesk");
                outWindow.SetActive(true);
                outMakeSuer.SetActive(false);
                outColse.SetActive(false);
                outOk.SetActive(true);
                // Both labels are emptied before one is filled, so text from an earlier result
                // does not linger in the other label.
                loggerMsg.text = string.Empty;
                enterInfo.text = string.Empty;
                enterInfo.text = message;
            }


            //设置修改成功
            if (isUpdateOk)
            {
                // AppData and the saved password come from the form fields rather than the reply.
                // The header nickname label changes only after the server accepts.
                isUpdateOk = false;

                AppData.password = password.text;
                AppData.nickname = nickname.text;
                myNickname.text = AppData.nickname;
                PlayerPrefs.SetString("password", password.text);


                setWindow.SetActive(false);
            }
            // 设置修改失败
            if (isUpdateFail)
            {
                // The server's code-300 info, or the fixed failure text, appears at a fixed spot
                // in the settings window. The window stays open so the player can edit and
                // resubmit.
                isUpdateFail = false;
                setMessage.text = string.Empty;
                setMessage.transform.localPosition = new Vector3(114.9469f, -124.9077f, -1);
                setMessage.text = message;
            }

            // A room was opened. The confirm and close buttons appear, and type becomes 2, so
            // confirming enters the new desk.
            if (openRoomOk)
            {
                openRoomOk = false;
                closeLoading();
                CancelInvoke("getRoom");
                outWindow.SetActive(true);
                outOk.SetActive(false);
                outColse.SetActive(true);
                outMakeSuer.SetActive(true);
                buttonJiying(outWindow);
                loggerMsg.text = string.Empty;
                enterInfo.text = string.Empty;
                // The server info is followed by fixed instructions. The desk number itself comes
                // only through the message text.
                loggerMsg.text = message + "，您邀请的人可输入编号进入包房。每天可免费开设3次包房，超出后可使用1000豆豆开设一次。";
                // Trace: openRoom sets type 1, and this block sets it to 2. userDouPay then sets
                // model 3 and repeats entryDesk with the deskNum and hallId from the openRoom
                // reply.
                type = 2;

            }

            // Code 300 from openRoom shows the info with the OK button only. type stays 1, but the
            // confirm button is hidden.
            if (openRoomFail)
            {
                openRoomFail = false;
                closeLoading();
                CancelInvoke("getRoom");
                outWindow.SetActive(true);
                outMakeSuer.SetActive(false);
                outColse.SetActive(false);
                outOk.SetActive(true);
                loggerMsg.text = string.Empty;
                enterInfo.text = string.Empty;
                loggerMsg.text = message;

            }
            // Code 400 from openRoom shows confirm and close but leaves type at 1. Confirming
            // resends getRoom with OpenRoomtype 2.
            if (infoOpenRoom)
            {
                infoOpenRoom = false;

                closeLoading();
                CancelInvoke("getRoom");
                outWindow.SetActive(true);
                outOk.SetActive(false);
                outColse.SetActive(true);
                outMakeSuer.SetActive(true);
                buttonJiying(outWindow);
                loggerMsg.text = string.Empty;
                enterInfo.text = string.Empty;
                loggerMsg.text = message;

            }


            if (searchOk)
            {
                // A search hit uses the same confirm path as a new room. type 2 makes confirming
                // enter the found desk with model 3.
                searchOk = false;
                closeLoading();
                CancelInvoke("getSearchRoom");
                outWindow.SetActive(true);
                outOk.SetActive(false);
                outColse.SetActive(true);
                outMakeSuer.SetActive(true);
                buttonJiying(outWindow);
                loggerMsg.text = string.Empty;
                enterInfo.text = string.Empty;
                loggerMsg.text = message;
                type = 2;

            }

            // Code 300 and any other searchRoom code share this block, which shows the info with
            // only the OK button.
            if (searchFail || severError)
            {
                searchFail = false;
                severError = false;
                closeLoading();
                CancelInvoke("getSearchRoom");
                outWindow.SetActive(true);
                outMakeSuer.SetActive(false);
                outColse.SetActive(false);
                outOk.SetActive(true);
                loggerMsg.text = string.Empty;
                enterInfo.text = string.Empty;
                loggerMsg.text = message;
            }

            // Opens the sign window from the initSign reply. The top menu is closed and the
            // window's buttons follow the saved sound settings.
            if (isInitSign)
            {
                isInitSign = false;
                signWindow.SetActive(true);
                outTopMenu.SetActive(false);
                buttonJiying(signWindow);
                signMessage.text = message;
                showSign(contSignTimes, isSign, isOpenDraw);
            }


            // getChatAll replied OK. The friends scene opens with IniFriendData.menuType 1.
            if (isChat)
            {
                isChat = false;
                AppData.sceneName = Application.loadedLevelName;
                IniFriendData.menuType = 1;
                Application.LoadLevel("Sc0006");
            }

            // The hall accepted entry (whetherEntry replied OK), so the room-choice window opens.
            if (isWhetherEntry)
            {
                showGoWhere();
                isWhetherEntry = false;
            }

            // For an unrecognised whetherEntry code, the server info is appended to fixed text,
            // and only the OK button shows.
            if (noWhetherEntry)
            {
                outWindow.SetActive(true);
                outMakeSuer.SetActive(false);
                outColse.SetActive(false);
                outOk.SetActive(true);
                loggerMsg.text = string.Empty;
                enterInfo.text = string.Empty;
                loggerMsg.text = "青岩古镇厅积分奖励翻倍，红枫湖和文昌阁厅积分奖励翻三番，甲秀楼厅积分奖励翻四倍；";
                loggerMsg.text += message;



                noWhetherEntry = false;
            }

            // Code 100 names a desk to enter. enterScene makes the confirm button call entryDesk
            // directly, with the hallId, model and deskNum from the reply.
            if (isEntry)
            {
                isEntry = false;
                enterScene = true;
                outWindow.SetActive(true);
                outMakeSuer.SetActive(true);
                outColse.SetActive(true);
                outOk.SetActive(false);
                enterInfo.text = string.Empty;
                loggerMsg.text = message;
            }

            // Another scene raises OnlineMall.isUpdate after a bean change. The label takes
            // OnlineMall.doudou without waiting for the next refresh.
            if (OnlineMall.isUpdate)
            {
                OnlineMall.isUpdate = false;
                labelBeans.text = OnlineMall.doudou.ToString();
            }


            // Forces a full garbage collection once every 50 frames.
            if ((Time.frameCount % 50) == 0)
            {
                System.GC.Collect();
            }



            // PomeloClientUtils raises isLJ to request a fresh login. It is cleared first so login
            // is sent once per request.
            if (PomeloClientUtils.isLJ)
            {
                PomeloClientUtils.isLJ = false;
                login();
            }


            // Example: heartbeat replies arrive at 3, 6 and 9 seconds, then stop. At 17 seconds a
            // new client is created and runTime becomes 17, so the next attempt comes at 25
            // seconds unless a reply arrives first.
            if ((Time.timeSinceLevelLoad - runTime) >= 8)
            {
                runTime = Time.timeSinceLevelLoad;
                reconnection();
            }

            // A heartbeat reply moves runTime to now, which pushes the next reconnect at least 8
            // seconds away.
            if (isRun)
            {
                isRun = false;
                runTime = Time.timeSinceLevelLoad;
            }
        }

        // 功能实现 Sc0003
        private void onQuit()
        {
            Application.Quit();
        }


        /// <summary>
        /// Hides the quit prompt and re-enables every collider under Anchor, not only the ones the
        /// Escape handler turned off.
        /// </summary>
        private void closeQuit()
        {
            quitWindow.SetActive(false);

            BoxCollider[] anchorColliders = GameObject.Find("Anchor").GetComponentsInChildren<BoxCollider>();
            for (int i = 0; i < anchorColliders.Length; i++)
            {
                anchorColliders[i].enabled = true;
            }

        }

        private void onFightResult()
        {
            AppData.sceneName = Application.loadedLevelName;
            Application.LoadLevel("Sc0031");
        }

        /// <summary>
        /// Opens the sign window only after the initSign reply; isInitSign carries the result to
        /// Update.
        /// </summary>
        private void onQiandao()
        {
            initSign();
        }

        private void onQiandaoBack()
        {
            // Closing the sign window also clears AppData.signTip.
            AppData.signTip = false;
            signWindow.SetActive(false);
        }

        private void onDaka()
        {
            updateSign();
        }

        /// <summary>
        /// Opens Sc0043 with drawType 1. onRotaryTable uses drawType 0, and both set isChouj to
        /// true.
        /// </summary>
        private void onDraw()
        {
            ChouJiang.drawType = 1;
            isChouj = true;
            AppData.sceneName = Application.loadedLevelName;
            Application.LoadLevel("Sc0043");
        }

        private void onGlory()
        {
            Application.LoadLevel("Sc0038");
        }

        //帮助
        private void onHelp()
        {
            AppData.sceneName = Application.loadedLevelName;
            Application.LoadLevel("Sc0034");
        }


        //打开兑换界面
        private void OnDuihuan()
        {
            Application.LoadLevel("Sc0033");
        }

        //打开充值界面
        private void onChongzhi()
        {
            // Sc0036 opens on a menu chosen by OnlineMall.menuType: onChongzhi sets 1 and onMall
            // sets 2.
            OnlineMall.menuType = 1;
            Application.LoadLevel("Sc0036");

        }

        //打开转盘
        private void onRotaryTable()
        {
            AppData.sceneName = Application.loadedLevelName;
            ChouJiang.drawType = 0;

            isChouj = true;
            Application.LoadLevel("Sc0043");
        }
        //打开商城界面
        private void onMall()
        {
            OnlineMall.menuType = 2;
            Application.LoadLevel("Sc0036");
        }
        //打开排行榜界面
        private void onRanking()
        {
            Application.LoadLevel("Sc0032");
        }
        //打开任务界面 list
        private void onTask()
        {
            AppData.sceneName = Application.loadedLevelName;
            Application.LoadLevel("Sc0037");

        }

        //打开好友界面
        private void onFriend()
        {
            // The friends scene loads only after getChatAll replies OK; an error reply leaves the
            // player here.
            getChatAll();
        }

        //打开收藏界面
        //我的最爱
        private void onStar()
        {
            AppData.sceneName = Application.loadedLevelName;
            Application.LoadLevel("Sc0007");
        }

        // 打开背包
        private void onPackage()
        {
            Application.LoadLevel("Sc0039");
        }

        // 打开详细信息
        private void onHead()
        {
            AppData.sceneName = Application.loadedLevelName;
            Application.LoadLevel("Sc0031");

        }

        // 话费引导
        private void getHnit()
        {
            AppData.sceneName = Application.loadedLevelName;
            Application.LoadLevel("Sc0008");
        }


        // 打开设置
        private void onSetting()
        {
            // The form is refilled from AppData each time settings open, so edits abandoned
            // earlier are lost. The confirm field starts as the current password, so an untouched
            // form passes the no-change test in onSetSubmin.
            setWindow.SetActive(true);
            setMessage.text = string.Empty;
            username.text = AppData.username;
            password.text = AppData.password;
            nickname.text = AppData.nickname;
            agePW.text = AppData.password;
            sliderMusic.sliderValue = PlayerPrefs.GetFloat("musicValue");
            sliderSound.sliderValue = PlayerPrefs.GetFloat("soundValue");

            // A saved music or sound flag of 1 shows the matching mute marker. OnJingyinMusic and
            // OnJingyinSound toggle the marker and the flag together.
            if (PlayerPrefs.GetInt("music") == 1)
            {
                spMusic.SetActive(true);
            }
            else
            {
                spMusic.SetActive(false);
            }

            if (PlayerPrefs.GetInt("sound") == 1)
            {
                spSound.SetActive(true);
            }
            else
            {
                spSound.SetActive(false);
            }

            outTopMenu.SetActive(false);
        }

        /// <summary>
        /// Saves the settings form. An unchanged form just closes; otherwise the nickname and
        /// passwords are validated before updatePlaye is sent. Volumes are saved at the end, but a
        /// validation failure returns before that.
        /// </summary>
        private void onSetSubmin()
        {
            // The no-change test compares the raw text with AppData. The window closes without a
            // request, and the volume save below still runs.
            if (password.text.Equals(AppData.password) && nickname.text.Equals(AppData.nickname)
                && password.text.Equals(agePW.text))
            {
                setWindow.SetActive(false);
            }
            else
            {
                // Checks run in order and stop at the first failure, placing the message next to
                // the field concerned. Trimmed text is checked, so "  abc  " passes as 3
                // characters and "abcdefg" fails as 7, but the untrimmed text is sent.
                if (nickname.text.Trim() == string.Empty)
                {
                    setMessage.text = "昵称不能为空";
                    setMessage.transform.localPosition = new Vector3(60f, -145f, -1);
                    return;
                }
                else if (nickname.text.Trim().Length > 6)
                {
                    setMessage.text = "昵称不能超过6个字符";
                    setMessage.transform.localPosition = new Vector3(60f, -145f, -1);
                    return;
                }
                if (password.text.Trim() == string.Empty)
                {
                    setMessage.text = "密码不能为空";
                    setMessage.transform.localPosition = new Vector3(60f, -48f, -1);
                    return;
                }
                if (agePW.text.Trim() == string.Empty)
                {
                    setMessage.text = "确定密码不能为空";
                    setMessage.transform.localPosition = new Vector3(60f, -98f, -1);
                    return;
                }
                else if (!password.text.Equals(agePW.text))
                {
                    setMessage.text = "两次输入的密码不一样";
                    setMessage.transform.localPosition = new Vector3(60f, -98f, -1);
                    return;
                }
                // The reply arrives later. Update then applies the edited values on success or
                // shows the message on failure.
                updatePlaye();
            }


            // Saved volumes apply to the button sounds under Anchor right away. Music volume is
            // already live through Update.
            PlayerPrefs.SetFloat("musicValue", sliderMusic.sliderValue);
            PlayerPrefs.SetFloat("soundValue", sliderSound.sliderValue);


            UIButtonSound[] buttonSounds = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
            for (int i = 0; i < buttonSounds.Length; i++)
            {
                buttonSounds[i].volume = sliderSound.sliderValue;
            }

        }

        /// <summary>
        /// Toggles the top menu; opening it reapplies the saved sound settings to its buttons. The
        /// clicked button's collider is re-enabled on every call.
        /// </summary>
        private void onOutTopMenu(GameObject it)
        {
            if (outTopMenu.activeSelf)
            {
                outTopMenu.SetActive(false);
            }
            else
            {
                outTopMenu.SetActive(true);
                buttonJiying(outTopMenu);
            }
            it.GetComponent<BoxCollider>().enabled = true;
        }

        private void colseOutMenu()
        {
            outTopMenu.SetActive(false);
        }

        // 显示
        private void showGoWhere()
        {
            // Shown after whetherEntry replies OK. MailPanelBoxDeal(0) turns off the colliders
            // behind the window, and onCloseSearch turns them back on.
            beansWindow.SetActive(true);
            button_openRoom.SetActive(true);
            enterInfo.text = string.Empty;
            loggerMsg.text = string.Empty;
            MailPanelBoxDeal(0);
            buttonJiying(beansWindow);
        }
        //Sc0003处理对应碰撞体
        private void MailPanelBoxDeal(int isHidden)
        {
            // 0 disables and any other value enables all colliders under BackgroundWinow and under
            // PanelPlaceList. PanelPlaceList is looked up on every call, so it must be active when
            // this runs.
            BoxCollider[] boxColl = backgroundWinow.GetComponentsInChildren<BoxCollider>();
            for (int i = 0; i < boxColl.Length; i++)
            {
                if (isHidden == 0)
                {
                    boxColl[i].enabled = false;
                }
                else
                {
                    boxColl[i].enabled = true;
                }
            }

            boxColl = GameObject.Find("PanelPlaceList").GetComponentsInChildren<BoxCollider>();

            for (int i = 0; i < boxColl.Length; i++)
            {
                if (isHidden == 0)
                {
                    boxColl[i].enabled = false;
                }
                else
                {
                    boxColl[i].enabled = true;
                }
            }
        }

        /// <summary>
        /// one to four each store the current scene name and load another scene. four opens Sc0043
        /// with drawType 0 and isChouj false, unlike onRotaryTable.
        /// </summary>
        private void one()
        {
            AppData.sceneName = Application.loadedLevelName;
            Application.LoadLevel("Sc0041");
        }


        private void two()
        {
            AppData.sceneName = Application.loadedLevelName;
            Application.LoadLevel("Sc0009");
        }

        private void three()
        {
            AppData.sceneName = Application.loadedLevelName;
            Application.LoadLevel("Sc0042");

        }

        private void four()
        {
            ChouJiang.drawType = 0;
            AppData.sceneName = Application.loadedLevelName;
            isChouj = false;
            Application.LoadLevel("Sc0043");
        }

        /// <summary>
        /// Sets model 2 and hall 8 (six uses hall 9), then asks whetherEntry. The reply decides
        /// between the room-choice window, a direct-entry prompt and a message.
        /// </summary>
        private void five()
        {
            model = 2;
            hallId = 8;
            whetherEntry();
        }

        private void six()
        {
            model = 2;
            hallId = 9;
            whetherEntry();
        }

        /// <summary>
        /// Sets model 1 and hall 1, then starts entryDesk retries with the current deskNum, which
        /// is the default unless a reply changed it.
        /// </summary>
        private void danjiOne()
        {
            model = 1;
            hallId = 1;
            beansSubmint();
        }

        private void OnModelChange()
        {
            Application.LoadLevel("Sc0009");
        }

        /// <summary>
        /// Sends entryDesk now and then every 3 seconds under the loading panel. Only the isFailed
        /// block in Update or a scene change stops the retries.
        /// </summary>
        private void beansSubmint()
        {
            openNum = 0;
            InvokeRepeating("entryDesk", 0f, 3);
            openLoading();

        }

        private void onClose()
        {
            beansWindow.SetActive(false);
        }

        /// <summary>
        /// Switches from the room-choice window to the search form and clears the last number
        /// typed.
        /// </summary>
        private void searchRoom()
        {
            seacherRoom.SetActive(true);

            roomNum.text = string.Empty;
            beansWindow.SetActive(false);
            buttonJiying(seacherRoom);
        }

        /// <summary>
        /// An empty room number, after trimming, shows a prompt and sends nothing. Otherwise
        /// getSearchRoom repeats every 4 seconds until Update handles a search result.
        /// </summary>
        private void submitRoom()
        {
            Debuger.Log("roomNum" + roomNum.text.Trim());
            if (roomNum.text.Trim() == string.Empty)
            {
                seachRoomMsg.text = "请输入房间号";
                return;
            }
            openNum = 0;
            InvokeRepeating("getSearchRoom", 0f, 4);
            openLoading();

        }

        /// <summary>
        /// Closes the room-choice window and turns the colliders behind it back on.
        /// </summary>
        private void onCloseSearch()
        {
            beansWindow.SetActive(false);
            MailPanelBoxDeal(1);
        }

        private void onCloseRoom()
        {
        }

        /// <summary>
        /// Starts a first open-room attempt: OpenRoomtype 1 and type 1, with getRoom repeated every
        /// 4 seconds under the loading panel until a result flag cancels it.
        /// </summary>
        private void openRoom()
        {
            OpenRoomtype = 1;
            type = 1;
            openNum = 0;
            InvokeRepeating("getRoom", 0f, 4);
            openLoading();
        }

        /// <summary>
        /// Clears enterScene as well, so a later confirm falls back to the type branch instead of a
        /// direct entry.
        /// </summary>
        private void closeOutWindow()
        {
            outWindow.SetActive(false);
            enterScene = false;
        }

        /// <summary>
        /// Handles the confirm button in outWindow. Trace: after whetherEntry code 100 it calls
        /// entryDesk once. After a code-400 open it resends getRoom with OpenRoomtype 2. After a
        /// successful open or search it enters with model 3.
        /// </summary>
        private void userDouPay()
        {
            if (enterScene)
            {
                // This is a single call, not a repeat, so no loading panel appears and a lost
                // reply is not retried.
                entryDesk();
            }
            else if (type == 1)
            {
                OpenRoomtype = 2;
                openNum = 0;
                InvokeRepeating("getRoom", 0f, 4);
                openLoading();
            }
            else if (type == 2)
            {
                // Model 3 is used for entering a room opened or found by number; deskNum and
                // hallId come from that reply.
                model = 3;
                openNum = 0;
                InvokeRepeating("entryDesk", 0f, 4);
                openLoading();

            }

        }


        /// <summary>
        /// Player refresh, run every 15 seconds and right after login. It stores online count, sign
        /// flag, marquee text, unread count, match flags, the notices and the player profile, then
        /// raises isOk. A non-OK code changes nothing.
        /// </summary>
        private void getPlayerInfo()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();

                JsonObject msg = new JsonObject();
                // Sends the client version from PomeloClientUtils together with the player id.
                msg.Add("version", PomeloClientUtils.version);
                msg.Add("playerId", AppData.playerId);
                pclient.request("area.custHandler.getPlayerInfo", msg, (data) =>
                {
                    JsonData json = JsonMapper.ToObject(data.ToString());
                    if ((int)json["code"] == Code.OK)
                    {
                        onlinePer = (int)json["onlinePer"];
                        isQiandao = (int)json["isQiandao"];
                        notice = (string)json["notice"];
                        noReadInfo = (int)json["noReadInfo"];
                        isOpenMatch = (bool)json["isOpenMatch"];
                        isMatchQD = (bool)json["isMatchQD"];
                        noticVersion = (int)json["noticVersion"];

                        // Each outNotice entry of type 2 or 3 is parsed again into its own notice
                        // object. A later entry of the same type replaces an earlier one, and
                        // other types are ignored.
                        JsonData outNotice = json["outNotice"];
                        for (int i = 0; i < outNotice.Count; i++)
                        {
                            string outNoticeData = outNotice[i].ToJson();
                            JsonData json2 = JsonMapper.ToObject(outNoticeData);

                            if ((int)json2["type"] == 2)
                            {
                                notice2 = new Notice();

                                notice2.type = (int)json2["type"];
                                notice2.leftButtonText = (string)json2["leftButtonText"];
                                notice2.leftButtonLink = (string)json2["leftButtonLink"];
                                notice2.rightButtonText = (string)json2["rightButtonText"];
                                notice2.rightButtonLink = (string)json2["rightButtonLink"];
                                notice2.content = (string)json2["content"];

                                Debuger.Log(outNoticeData);
                            }
                            else if ((int)json2["type"] == 3)
                            {
                                notice3 = new Notice();

                                notice3.type = (int)json2["type"];
                                notice3.leftButtonText = (string)json2["leftButtonText"];
                                notice3.leftButtonLink = (string)json2["leftButtonLink"];
                                notice3.rightButtonText = (string)json2["rightButtonText"];
                                notice3.rightButtonLink = (string)json2["rightButtonLink"];
                                notice3.content = (string)json2["content"];
                            }

                        }

                        // Profile fields overwrite AppData, including the password, so Update and
                        // other scenes read the server's values.
                        JsonData player = json["player"];

                        AppData.username = (string)player["username"];
                        AppData.password = (string)player["password"];
                        AppData.nickname = (string)player["nickname"];
                        AppData.roleId = (int)player["roleId"];
                        AppData.douNum = (int)player["douNum"];
                        AppData.score = (int)player["score"];
                        AppData.level = (int)player["level"];
                        isOk = true;
                    }
                });
            }
            catch (Exception ex)
            {
                // Exceptions while building or sending the request are logged and dropped; the
                // 15-second timer sends again.
                Debuger.Log("-------------------------ddd-------");
            }
        }

        /// <summary>
        /// Sends the edited nickname and password. OK raises isUpdateOk, code 300 raises
        /// isUpdateFail with the server info, and any other code raises isUpdateFail with fixed
        /// failure text.
        /// </summary>
        private void updatePlaye()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("nickname", nickname.text);
                msg.Add("password", password.text);
                msg.Add("playerId", AppData.playerId);

                pclient.request("area.custHandler.updatePlayer", msg, (data) =>
                {
                    string jsonData = data.ToString();
                    Debuger.Log(jsonData);
                    JsonData json = JsonMapper.ToObject(jsonData);
                    if ((int)json["code"] == Code.OK)
                    {
                        message = (string)json["info"];
                        isUpdateOk = true;
                    }
                    else if ((int)json["code"] == 300)
                    {
                        message = (string)json["info"];
                        isUpdateFail = true;
                    }
                    else
                    {
                        message = "修改失败";
                        isUpdateFail = true;
                    }
                });
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Search by room number. It asks changeArea for the current hallId first; on an OK code,
        /// changeFlag decides whether entryArea runs before searchRoom. Any non-OK changeArea code
        /// stops the chain with no flag, leaving the 4-second repeat to resend.
        /// </summary>
        private void getSearchRoom()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("targetHid", hallId);
                msg.Add("playerId", AppData.playerId);
                pclient.request("area.playerHandler.changeArea", msg, (data) =>
                {
                    string jsonData = data.ToString();
                    Debuger.Log(jsonData);
                    JsonData json = JsonMapper.ToObject(jsonData);

                    if ((int)json["code"] == Code.OK)
                    {
                        // An OK changeFlag means entryArea must succeed before searchRoom. If
                        // entryArea fails, nothing is flagged and the repeat tries again.
                        if ((int)json["changeFlag"] == Code.OK)
                        {
                            JsonObject msg2 = new JsonObject();
                            msg2.Add("playerId", AppData.playerId);
                            msg2.Add("nickname", AppData.nickname);
                            pclient.request("area.playerHandler.entryArea", msg2, (data2) =>
                            {
                                JsonData json2 = JsonMapper.ToObject(data2.ToString());
                                if ((int)json2["code"] == Code.OK)
                                {
                                    pclient = PomeloClientUtils.getPclient();
                                    JsonObject msg3 = new JsonObject();
                                    msg3.Add("playerId", AppData.playerId);
                                    msg3.Add("hallId", hallId);
                                    // The room number is read from the input when this innermost
                                    // request is built, not when the search started.
                                    msg3.Add("deskNum", roomNum.text.Trim());
                                    pclient.request("area.playerHandler.searchRoom", msg3, (data3) =>
                                    {
                                        string jsonData3 = data3.ToString();
                                        Debuger.Log(jsonData3);
                                        JsonData json3 = JsonMapper.ToObject(jsonData3);
                                        if ((int)json3["code"] == Code.OK)
                                        {
                                            // The reply's deskNum and hallId replace the static
                                            // values, which the later model-3 entryDesk then
                                            // sends.
                                            deskNum = (string)json3["deskNum"];
                                            hallId = (int)json3["hallId"];
                                            message = (string)json3["info"];
                                            searchOk = true;
                                        }
                                        else if ((int)json3["code"] == 300)
                                        {
                                            message = (string)json3["info"];
                                            searchFail = true;
                                        }
                                        else
                                        {
                                            message = (string)json3["info"];
                                            severError = true;
                                        }


                                    });
                                }
                            }

                            );
                        }
                        else
                        {
                            // When changeFlag is not OK, searchRoom is sent without entryArea. The
                            // reply handling matches the branch above.
                            pclient = PomeloClientUtils.getPclient();
                            JsonObject msg3 = new JsonObject();
                            msg3.Add("playerId", AppData.playerId);
                            msg3.Add("hallId", hallId);
                            msg3.Add("deskNum", roomNum.text.Trim());
                            pclient.request("area.playerHandler.searchRoom", msg3, (data3) =>
                            {
                                string jsonData3 = data3.ToString();
                                Debuger.Log(jsonData3);
                                JsonData json3 = JsonMapper.ToObject(jsonData3);
                                if ((int)json3["code"] == Code.OK)
                                {
                                    deskNum = (string)json3["deskNum"];
                                    hallId = (int)json3["hallId"];
                                    message = (string)json3["info"];
                                    searchOk = true;
                                }
                                else if ((int)json3["code"] == 300)
                                {
                                    message = (string)json3["info"];
                                    searchFail = true;
                                }
                                else
                                {
                                    message = (string)json3["info"];
                                    severError = true;
                                }
                            });
                        }

                    }

                });
            }
            catch (Exception ex)
            {
            }
        }



        /// <summary>
        /// Opens a room in the current hall with OpenRoomtype. It uses the same changeArea and
        /// optional entryArea chain as getSearchRoom, and the 4-second repeat continues until a
        /// flag is raised.
        /// </summary>
        private void getRoom()
        {

            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("targetHid", hallId);
                msg.Add("playerId", AppData.playerId);
                pclient.request("area.playerHandler.changeArea", msg, (data) =>
                {
                    string jsonData = data.ToString();
                    Debuger.Log(jsonData);
                    JsonData json = JsonMapper.ToObject(jsonData);

                    if ((int)json["code"] == Code.OK)
                    {
                        if ((int)json["changeFlag"] == Code.OK)
                        {
                            JsonObject msg2 = new JsonObject();
                            msg2.Add("playerId", AppData.playerId);
                            msg2.Add("nickname", AppData.nickname);
                            pclient.request("area.playerHandler.entryArea", msg2, (data2) =>
                            {
                                JsonData json2 = JsonMapper.ToObject(data2.ToString());
                                if ((int)json2["code"] == Code.OK)
                                {

                                    pclient = PomeloClientUtils.getPclient();
                                    JsonObject msg3 = new JsonObject();
                                    msg3.Add("hallId", hallId);
                                    // 1 on the first attempt from openRoom, 2 when userDouPay
                                    // confirms after a code-400 reply.
                                    msg3.Add("type", OpenRoomtype);
                                    msg3.Add("playerId", AppData.playerId);
                                    pclient.request("area.playerHandler.openRoom", msg3, (data3) =>
                                    {
                                        string jsonData3 = data3.ToString();
                                        Debuger.Log(jsonData3);
                                        JsonData json3 = JsonMapper.ToObject(jsonData3);
                                        // OK stores the new desk and hall, 300 raises
                                        // openRoomFail, and 400 raises infoOpenRoom. Any other
                                        // code raises nothing, so the repeat keeps resending.
                                        if ((int)json3["code"] == Code.OK)
                                        {
                                            deskNum = (string)json3["deskNum"];
                                            hallId = (int)json3["hallId"];
                                            message = (string)json3["info"];
                                            openRoomOk = true;
                                        }
                                        else if ((int)json3["code"] == 300)
                                        {
                                            message = (string)json3["info"];
                                            openRoomFail = true;
                                        }
                                        else if ((int)json3["code"] == 400)
                                        {
                                            message = (string)json3["info"];
                                            infoOpenRoom = true;
                                        }

                                    });


                                }
                            }

                            );
                        }
                        else
                        {
                            pclient = PomeloClientUtils.getPclient();
                            JsonObject msg3 = new JsonObject();
                            msg3.Add("hallId", hallId);
                            msg3.Add("type", OpenRoomtype);
                            msg3.Add("playerId", AppData.playerId);
                            pclient.request("area.playerHandler.openRoom", msg3, (data3) =>
                            {
                                string jsonData3 = data3.ToString();
                                Debuger.Log(jsonData3);
                                JsonData json3 = JsonMapper.ToObject(jsonData3);
                                if ((int)json3["code"] == Code.OK)
                                {
                                    deskNum = (string)json3["deskNum"];
                                    hallId = (int)json3["hallId"];
                                    message = (string)json3["info"];
                                    openRoomOk = true;
                                }
                                else if ((int)json3["code"] == 300)
                                {
                                    message = (string)json3["info"];
                                    openRoomFail = true;
                                }
                                else if ((int)json3["code"] == 400)
                                {
                                    message = (string)json3["info"];
                                    infoOpenRoom = true;
                                }

                            });

                        }
                    }

                });
            }
            catch (Exception ex)
            {
            }
        }



        /// <summary>
        /// Enters a desk using the current hallId, model and deskNum, after the same changeArea and
        /// optional entryArea steps. It is called by a repeat from danjiOne and userDouPay, or once
        /// after a whetherEntry code 100.
        /// </summary>
        private void entryDesk()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("targetHid", hallId);
                msg.Add("playerId", AppData.playerId);
                pclient.request("area.playerHandler.changeArea", msg, (data) =>
                {
                    string jsonData = data.ToString();
                    Debuger.Log(jsonData);
                    JsonData json = JsonMapper.ToObject(jsonData);

                    if ((int)json["code"] == Code.OK)
                    {
                        if ((int)json["changeFlag"] == Code.OK)
                        {
                            JsonObject msg2 = new JsonObject();
                            msg2.Add("playerId", AppData.playerId);
                            msg2.Add("nickname", AppData.nickname);
                            pclient.request("area.playerHandler.entryArea", msg2, (data2) =>
                            {
                                JsonData json2 = JsonMapper.ToObject(data2.ToString());
                                if ((int)json2["code"] == Code.OK)
                                {
                                    pclient = PomeloClientUtils.getPclient();
                                    JsonObject msg3 = new JsonObject();
                                    msg3.Add("hallId", hallId);
                                    msg3.Add("model", model);
                                    msg3.Add("deskNum", deskNum);
                                    msg3.Add("playerId", AppData.playerId);
                                    // zpFlag is always 1 here.
                                    msg3.Add("zpFlag", 1);

                                    pclient.request("area.playerHandler.entryDesk", msg3, (data3) =>
                                    {
                                        JsonData json3 = JsonMapper.ToObject(data3.ToString());
                                        // The info text is read before the code check, so both
                                        // success and failure show the server's message.
                                        message = (string)json3["info"];
                                        if ((int)json3["code"] == Code.OK)
                                        {
                                            isPass = true;
                                        }
                                        else
                                        {
                                            isFailed = true;
                                        }

                                    });
                                }
                            }
                            );

                        }
                        else
                        {
                            pclient = PomeloClientUtils.getPclient();
                            JsonObject msg3 = new JsonObject();
                            msg3.Add("hallId", hallId);
                            msg3.Add("model", model);
                            msg3.Add("deskNum", deskNum);
                            msg3.Add("playerId", AppData.playerId);
                            msg3.Add("zpFlag", 1);

                            pclient.request("area.playerHandler.entryDesk", msg3, (data3) =>
                            {
                                JsonData json3 = JsonMapper.ToObject(data3.ToString());
                                message = (string)json3["info"];
                                if ((int)json3["code"] == Code.OK)
                                {
                                    isPass = true;
                                }
                                else
                                {
                                    isFailed = true;
                                }

                            });
                        }
                    }
                });
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// Fetches the sign-in state. An OK reply stores the counters and raises isInitSign so
        /// Update opens the window; other codes leave it closed.
        /// </summary>
        private void initSign()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("playerId", AppData.playerId);

                pclient.request("area.custHandler.initSign", msg, (data) =>
                {
                    string jsonData = data.ToString();
                    Debuger.Log(jsonData);
                    JsonData json = JsonMapper.ToObject(jsonData);
                    if ((int)json["code"] == Code.OK)
                    {
                        contSignTimes = (int)json["contSignTimes"];
                        // The reply key is totalSignTimes while the field is named totlaSignTimes.
                        totlaSignTimes = (int)json["totalSignTimes"];
                        todayScore = (int)json["todayScore"];
                        isSign = (int)json["isSign"];
                        isOpenDraw = (int)json["isOpenDraw"];

                        message = (string)json["info"];
                        isInitSign = true;

                    }

                });
            }
            catch (Exception ex)
            {
            }
        }



        // 更新签到
        private void updateSign()
        {
            // Sends updateSign at load, from the daily sign button, and on each refresh while
            // isQiandao is 0. An OK reply stores today's score in AppData.signScore for the quit
            // prompt.
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("playerId", AppData.playerId);

                pclient.request("area.custHandler.updateSign", msg, (data) =>
                {
                    string jsonData = data.ToString();
                    Debuger.Log(jsonData);
                    JsonData json = JsonMapper.ToObject(jsonData);
                    if ((int)json["code"] == Code.OK)
                    {
                        AppData.signScore = (int)json["todayScore"];
                        message = (string)json["info"];

                        isUpdateSign = true;
                    }

                });
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Only an OK reply raises isChat, which makes Update open the friends scene.
        /// </summary>
        private void getChatAll()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("playerId", AppData.playerId);

                pclient.request("area.friendsHandler.getChatAll", msg, (data) =>
                {
                    string jsonData = data.ToString();
                    Debuger.Log(jsonData);
                    JsonData json = JsonMapper.ToObject(jsonData);
                    if ((int)json["code"] == Code.OK)
                    {
                        isChat = true;
                    }

                });
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Asks whether the current hallId may be entered. OK opens room choice; 100 stores the
        /// hall, model and desk from the reply and asks the player to confirm; any other code shows
        /// the info.
        /// </summary>
        private void whetherEntry()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("hallId", hallId);
                msg.Add("playerId", AppData.playerId);

                pclient.request("area.playerHandler.whetherEntry", msg, (data) =>
                {
                    string jsonData = data.ToString();
                    Debuger.Log(jsonData);
                    JsonData json = JsonMapper.ToObject(jsonData);
                    if ((int)json["code"] == Code.OK)
                    {
                        isWhetherEntry = true;
                    }
                    else if ((int)json["code"] == 100)
                    {
                        message = (string)json["info"];
                        hallId = (int)json["hallId"];
                        model = (int)json["model"];
                        deskNum = (string)json["deskNum"];
                        isEntry = true;

                    }
                    else
                    {
                        message = (string)json["info"];
                        noWhetherEntry = true;

                    }
                });
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Draws the 7-day sign strip. Days already counted get "kongwang", the next day is lit
        /// when not yet signed today and dimmed with the sign button hidden when signed, and later
        /// days are dimmed. A negative count matches no branch, so only the day-8 reset and button
        /// show apply.
        /// </summary>
        private void showSign(int signTimes, int isSign, int isOpen)
        {
            // Day 8 starts dimmed and not clickable on every call. Only the branch for seven or
            // more days with isOpen 1 enables it.
            GameObject.Find("sign8/signback").GetComponent<UISprite>().spriteName = "dargBg";
            GameObject.Find("sign8/gift").GetComponent<UISprite>().spriteName = "gift";
            GameObject.Find("sign8").GetComponent<BoxCollider>().enabled = false;
            GameObject.Find("sign8").GetComponent<UIButtonMessage>().enabled = false;

            signButton.SetActive(true);

            // Example: signTimes 3 and isSign 0 light days 1 to 3 with kongwang, light day 4 and
            // dim days 5 to 7, with the button shown. With isSign 1, day 4 is dimmed and the
            // button hidden.
            if (signTimes == 0)
            {
                fristShow();

                // With no prior days, a sign today marks day 1 itself, since no later day changes.
                if (isSign == 1)
                {
                    GameObject.Find("sign1/wang").GetComponent<UISprite>().spriteName = "kongwang";

                    signButton.SetActive(false);
                }
                secondDrag();
                thirdDrag();
                fourthDrag();
                fifthDarg();
                sixthDrag();
                seventhDrag();
            }
            else if (signTimes == 1)
            {
                fristShow();
                GameObject.Find("sign1/wang").GetComponent<UISprite>().spriteName = "kongwang";
                if (isSign == 1)
                {
                    secondDrag();
                    signButton.SetActive(false);

                }
                else
                {
                    secondShow();
                }

                thirdDrag();
                fourthDrag();
                fifthDarg();
                sixthDrag();
                seventhDrag();

            }
            else if (signTimes == 2)
            {

                fristShow();
                GameObject.Find("sign1/wang").GetComponent<UISprite>().spriteName = "kongwang";

                secondShow();
                GameObject.Find("sign2/wang").GetComponent<UISprite>().spriteName = "kongwang";

                if (isSign == 1)
                {
                    thirdDrag();
                    signButton.SetActive(false);
                }
                else
                {
                    thirdShow();
                }
                fourthDrag();
                fifthDarg();
                sixthDrag();
                seventhDrag();

            }
            else if (signTimes == 3)
            {
                fristShow();
                GameObject.Find("sign1/wang").GetComponent<UISprite>().spriteName = "kongwang";
                secondShow();
                GameObject.Find("sign2/wang").GetComponent<UISprite>().spriteName = "kongwang";
                thirdShow();
                GameObject.Find("sign3/wang").GetComponent<UISprite>().spriteName = "kongwang";
                if (isSign == 1)
                {
                    fourthDrag();
                    signButton.SetActive(false);
                }
                else
                {
                    fourthShow();
                }
                fifthDarg();
                sixthDrag();
                seventhDrag();

            }
            else if (signTimes == 4)
            {
                fristShow();
                GameObject.Find("sign1/wang").GetComponent<UISprite>().spriteName = "kongwang";
                secondShow();
                GameObject.Find("sign2/wang").GetComponent<UISprite>().spriteName = "kongwang";
                thirdShow();
                GameObject.Find("sign3/wang").GetComponent<UISprite>().spriteName = "kongwang";
                fourthShow();
                GameObject.Find("sign4/wang").GetComponent<UISprite>().spriteName = "kongwang";

                if (isSign == 1)
                {
                    fifthDarg();
                    signButton.SetActive(false);
                }
                else
                {
                    fifthShow();
                }
                sixthDrag();
                seventhDrag();

            }
            else if (signTimes == 5)
            {
                fristShow();
                GameObject.Find("sign1/wang").GetComponent<UISprite>().spriteName = "kongwang";
                secondShow();
                GameObject.Find("sign2/wang").GetComponent<UISprite>().spriteName = "kongwang";
                thirdShow();
                GameObject.Find("sign3/wang").GetComponent<UISprite>().spriteName = "kongwang";
                fourthShow();
                GameObject.Find("sign4/wang").GetComponent<UISprite>().spriteName = "kongwang";
                fifthShow();
                GameObject.Find("sign5/wang").GetComponent<UISprite>().spriteName = "kongwang";
                if (isSign == 1)
                {
                    sixthDrag();
                    signButton.SetActive(false);
                }
                else
                {
                    sixthShow();
                }

                seventhDrag();

            }
            else if (signTimes == 6)
            {

                fristShow();
                GameObject.Find("sign1/wang").GetComponent<UISprite>().spriteName = "kongwang";
                secondShow();
                GameObject.Find("sign2/wang").GetComponent<UISprite>().spriteName = "kongwang";
                thirdShow();
                GameObject.Find("sign3/wang").GetComponent<UISprite>().spriteName = "kongwang";
                fourthShow();
                GameObject.Find("sign4/wang").GetComponent<UISprite>().spriteName = "kongwang";
                fifthShow();
                GameObject.Find("sign5/wang").GetComponent<UISprite>().spriteName = "kongwang";
                sixthShow();
                GameObject.Find("sign6/wang").GetComponent<UISprite>().spriteName = "kongwang";
                if (isSign == 1)
                {
                    seventhDrag();
                    signButton.SetActive(false);
                }
                else
                {
                    seventhShow();
                }

            }
            else if (signTimes >= 7)
            {
                // Seven or more days lights days 1 to 6 marked, and day 7 is always lit. Day 7 is
                // also marked when signed today.
                fristShow();
                GameObject.Find("sign1/wang").GetComponent<UISprite>().spriteName = "kongwang";
                secondShow();
                GameObject.Find("sign2/wang").GetComponent<UISprite>().spriteName = "kongwang";
                thirdShow();
                GameObject.Find("sign3/wang").GetComponent<UISprite>().spriteName = "kongwang";
                fourthShow();
                GameObject.Find("sign4/wang").GetComponent<UISprite>().spriteName = "kongwang";
                fifthShow();
                GameObject.Find("sign5/wang").GetComponent<UISprite>().spriteName = "kongwang";
                sixthShow();
                GameObject.Find("sign6/wang").GetComponent<UISprite>().spriteName = "kongwang";
                if (isSign == 1)
                {
                    signButton.SetActive(false);
                    seventhShow();
                    GameObject.Find("sign7/wang").GetComponent<UISprite>().spriteName = "kongwang";
                }
                else
                {
                    seventhShow();
                }

                if (isOpen == 1)
                {
                    GameObject.Find("sign8/signback").GetComponent<UISprite>().spriteName = "bg";
                    GameObject.Find("sign8/gift").GetComponent<UISprite>().spriteName = "qgift";
                    GameObject.Find("sign8").GetComponent<BoxCollider>().enabled = true;
                    GameObject.Find("sign8").GetComponent<UIButtonMessage>().enabled = true;
                }

            }
        }

        /// <summary>
        /// Each Show and Drag pair sets the four sprites of one slot. Show uses background bg and
        /// resets wang to "wang", so showSign marks a slot with kongwang only after calling its
        /// Show.
        /// </summary>
        private void fristShow()
        {
            GameObject.Find("sign1/day").GetComponent<UISprite>().spriteName = "first";
            GameObject.Find("sign1/score").GetComponent<UISprite>().spriteName = "oneScore";
            GameObject.Find("sign1/signback").GetComponent<UISprite>().spriteName = "bg";
            GameObject.Find("sign1/wang").GetComponent<UISprite>().spriteName = "wang";
        }

        private void fristDrag()
        {
            GameObject.Find("sign1/day").GetComponent<UISprite>().spriteName = "firstDrag";
            GameObject.Find("sign1/score").GetComponent<UISprite>().spriteName = "oneScoreDarg";
            GameObject.Find("sign1/signback").GetComponent<UISprite>().spriteName = "dargBg";
            GameObject.Find("sign1/wang").GetComponent<UISprite>().spriteName = "wangDrag";
        }

        private void secondShow()
        {
            GameObject.Find("sign2/day").GetComponent<UISprite>().spriteName = "second";
            GameObject.Find("sign2/score").GetComponent<UISprite>().spriteName = "twoScore";
            GameObject.Find("sign2/signback").GetComponent<UISprite>().spriteName = "bg";
            GameObject.Find("sign2/wang").GetComponent<UISprite>().spriteName = "wang";
        }

        private void secondDrag()
        {
            GameObject.Find("sign2/day").GetComponent<UISprite>().spriteName = "secondDrag";
            GameObject.Find("sign2/score").GetComponent<UISprite>().spriteName = "twoScoreDarg";
            GameObject.Find("sign2/signback").GetComponent<UISprite>().spriteName = "dargBg";
            GameObject.Find("sign2/wang").GetComponent<UISprite>().spriteName = "wangDrag";
        }

        private void thirdShow()
        {
            GameObject.Find("sign3/day").GetComponent<UISprite>().spriteName = "third";
            GameObject.Find("sign3/score").GetComponent<UISprite>().spriteName = "threeScore";
            GameObject.Find("sign3/signback").GetComponent<UISprite>().spriteName = "bg";
            GameObject.Find("sign3/wang").GetComponent<UISprite>().spriteName = "wang";
        }

        private void thirdDrag()
        {
            GameObject.Find("sign3/day").GetComponent<UISprite>().spriteName = "thirdDrag";
            GameObject.Find("sign3/score").GetComponent<UISprite>().spriteName = "threeDarg";
            GameObject.Find("sign3/signback").GetComponent<UISprite>().spriteName = "dargBg";
            GameObject.Find("sign3/wang").GetComponent<UISprite>().spriteName = "wangDrag";
        }

        private void fourthShow()
        {
            GameObject.Find("sign4/day").GetComponent<UISprite>().spriteName = "fourth";
            GameObject.Find("sign4/score").GetComponent<UISprite>().spriteName = "fourScore";
            GameObject.Find("sign4/signback").GetComponent<UISprite>().spriteName = "bg";
            GameObject.Find("sign4/wang").GetComponent<UISprite>().spriteName = "wang";
        }

        private void fourthDrag()
        {
            GameObject.Find("sign4/day").GetComponent<UISprite>().spriteName = "fourthDrag";
            GameObject.Find("sign4/score").GetComponent<UISprite>().spriteName = "fourScoreDarg";
            GameObject.Find("sign4/signback").GetComponent<UISprite>().spriteName = "dargBg";
            GameObject.Find("sign4/wang").GetComponent<UISprite>().spriteName = "wangDrag";
        }

        private void fifthShow()
        {
            GameObject.Find("sign5/day").GetComponent<UISprite>().spriteName = "fifth";
            GameObject.Find("sign5/score").GetComponent<UISprite>().spriteName = "fiveScore";
            GameObject.Find("sign5/signback").GetComponent<UISprite>().spriteName = "bg";
            GameObject.Find("sign5/wang").GetComponent<UISprite>().spriteName = "wang";
        }

        private void fifthDarg()
        {
            GameObject.Find("sign5/day").GetComponent<UISprite>().spriteName = "fifthDarg";
            GameObject.Find("sign5/score").GetComponent<UISprite>().spriteName = "fiveScoreDarg";
            GameObject.Find("sign5/signback").GetComponent<UISprite>().spriteName = "dargBg";
            GameObject.Find("sign5/wang").GetComponent<UISprite>().spriteName = "wangDrag";
        }

        private void sixthShow()
        {
            GameObject.Find("sign6/day").GetComponent<UISprite>().spriteName = "sixth";
            GameObject.Find("sign6/score").GetComponent<UISprite>().spriteName = "sixScore";
            GameObject.Find("sign6/signback").GetComponent<UISprite>().spriteName = "bg";
            GameObject.Find("sign6/wang").GetComponent<UISprite>().spriteName = "wang";
        }

        private void sixthDrag()
        {
            GameObject.Find("sign6/day").GetComponent<UISprite>().spriteName = "sixthDarg";
            GameObject.Find("sign6/score").GetComponent<UISprite>().spriteName = "sixDarg";
            GameObject.Find("sign6/signback").GetComponent<UISprite>().spriteName = "dargBg";
            GameObject.Find("sign6/wang").GetComponent<UISprite>().spriteName = "wangDrag";
        }

        private void seventhShow()
        {
            GameObject.Find("sign7/day").GetComponent<UISprite>().spriteName = "NDay";
            GameObject.Find("sign7/score").GetComponent<UISprite>().spriteName = "NScore";
            GameObject.Find("sign7/signback").GetComponent<UISprite>().spriteName = "bg";
            GameObject.Find("sign7/wang").GetComponent<UISprite>().spriteName = "wang";
        }

        private void seventhDrag()
        {
            GameObject.Find("sign7/day").GetComponent<UISprite>().spriteName = "NDayDrag";
            GameObject.Find("sign7/score").GetComponent<UISprite>().spriteName = "NScoreDarg";
            GameObject.Find("sign7/signback").GetComponent<UISprite>().spriteName = "dargBg";
            GameObject.Find("sign7/wang").GetComponent<UISprite>().spriteName = "wangDrag";
        }





        /// <summary>
        /// Toggles music mute. An active spMusic marker means muted and saves "music" as 1; hiding
        /// it unmutes the Audio source and saves 0.
        /// </summary>
        private void OnJingyinMusic()
        {
            if (spMusic.activeSelf)
            {
                spMusic.SetActive(false);
                GameObject.Find("Audio").GetComponent<AudioSource>().mute = false;
                PlayerPrefs.SetInt("music", 0);
            }
            else
            {
                spMusic.SetActive(true);
                GameObject.Find("Audio").GetComponent<AudioSource>().mute = true;
                PlayerPrefs.SetInt("music", 1);
            }
        }

        /// <summary>
        /// Toggles button sounds. An active spSound marker disables every UIButtonSound under
        /// Anchor and saves "sound" as 1, which Start and buttonJiying also read.
        /// </summary>
        private void OnJingyinSound()
        {
            if (spSound.activeSelf)
            {
                spSound.SetActive(false);

                UIButtonSound[] sounds = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();

                for (int i = 0; i < sounds.Length; i++)
                {
                    sounds[i].enabled = true;
                }

                PlayerPrefs.SetInt("sound", 0);
            }
            else
            {
                spSound.SetActive(true);

                UIButtonSound[] sounds = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();

                for (int i = 0; i < sounds.Length; i++)
                {
                    sounds[i].enabled = false;
                }

                PlayerPrefs.SetInt("sound", 1);
            }

        }

        private void disSelf()
        {
            webWindow.SetActive(false);
        }



        /// <summary>
        /// Shows the loading panel and starts the dot animation. All colliders under Anchor are
        /// disabled first and then the panel's own collider is enabled, so the panel still takes
        /// touches if it sits under Anchor.
        /// </summary>
        private void openLoading()
        {
            loading.SetActive(true);
            InvokeRepeating("loadingShow", 0f, 0.5f);

            BoxCollider[] anchorColliders = GameObject.Find("Anchor").GetComponentsInChildren<BoxCollider>();
            for (int i = 0; i < anchorColliders.Length; i++)
            {
                anchorColliders[i].enabled = false;
            }

            loading.GetComponentInChildren<BoxCollider>().enabled = true;

        }

        /// <summary>
        /// Stops the dots and hides the panel. It re-enables every collider under Anchor, not only
        /// those openLoading turned off.
        /// </summary>
        private void closeLoading()
        {
            CancelInvoke("loadingShow");
            loading.SetActive(false);

            BoxCollider[] anchorColliders = GameObject.Find("Anchor").GetComponentsInChildren<BoxCollider>();
            for (int i = 0; i < anchorColliders.Length; i++)
            {
                anchorColliders[i].enabled = true;
            }
        }

        /// <summary>
        /// Every half second: step 0 hides all three dots, steps 1 to 3 show that many, then the
        /// step wraps from 4 back to 0.
        /// </summary>
        private void loadingShow()
        {
            if (dotNum == 0)
            {
                dot1.SetActive(false);
                dot2.SetActive(false);
                dot3.SetActive(false);

            }
            else if (dotNum == 1)
            {
                dot1.SetActive(true);
                dot2.SetActive(false);
                dot3.SetActive(false);
            }
            else if (dotNum == 2)
            {
                dot1.SetActive(true);
                dot2.SetActive(true);
                dot3.SetActive(false);
            }
            else if (dotNum == 3)
            {
                dot1.SetActive(true);
                dot2.SetActive(true);
                dot3.SetActive(true);
            }
            dotNum++;
            if (dotNum == 4)
            {
                dotNum = 0;
            }
        }



        /// <summary>
        /// Applies the saved sound flag and volume to the button sounds under a window just opened.
        /// Flag 1 disables them; any other value enables them.
        /// </summary>
        private void buttonJiying(GameObject obj)
        {
            UIButtonSound[] sounds = obj.GetComponentsInChildren<UIButtonSound>();
            if (PlayerPrefs.GetInt("sound") == 1)
            {
                for (int i = 0; i < sounds.Length; i++)
                {
                    sounds[i].enabled = false;
                    sounds[i].volume = PlayerPrefs.GetFloat("soundValue");
                }
            }
            else
            {
                for (int i = 0; i < sounds.Length; i++)
                {
                    sounds[i].enabled = true;
                    sounds[i].volume = PlayerPrefs.GetFloat("soundValue");
                }
            }
        }

        /// <summary>
        /// Left button of the notice popup. While notice2 is pending, it calls downloadRes and
        /// marks notice2 answered. Otherwise it marks the match sign-up done and loads notice3's
        /// left link, unless that link is "Sc0003".
        /// </summary>
        private void quickJion()
        {
            if (!isUpdateVersion && notice2 != null && !AppData.matchSing)
            {
                downloadRes(notice2.leftButtonLink);
                isUpdateVersion = true;
                isCloseSign = false;
            }
            else
            {
                AppData.matchSing = true;
                isCloseSign = false;
                if (notice3 != null && !notice3.leftButtonLink.Equals("Sc0003"))
                {
                    Application.LoadLevel(notice3.leftButtonLink);
                }

            }
            // For the macUrl account, the same button sets AppData.registType 1 and loads Sc0002.
            if (AppData.username.Equals(PomeloClientUtils.macUrl))
            {
                AppData.registType = 1;
                Debuger.Log("xxxxxxxxxxx");
                Application.LoadLevel("Sc0002");
            }
        }

        /// <summary>
        /// Right button of the notice popup. While notice2 is pending, it marks it answered and
        /// switches the popup to notice3 when that version is unseen, or else closes it. Otherwise
        /// it closes the popup and loads notice3's right link, unless that link is "Sc0003".
        /// </summary>
        private void tempJion()
        {
            isCloseSign = false;
            if (!isUpdateVersion && notice2 != null)
            {
                isUpdateVersion = true;
                // Switching to notice3 here does not save "notice", so the version is stored only
                // when Update shows notice3 itself.
                if (notice3 != null && PlayerPrefs.GetInt("notice") != noticVersion)
                {
                    NoticeInfo.text = notice3.content;
                    quickLabel.text = notice3.leftButtonText;
                    noLabel.text = notice3.rightButtonText;
                }
                else
                {
                    matchSign.SetActive(false);
                    AppData.matchSing = true;
                }

            }
            else
            {
                AppData.matchSing = true;
                matchSign.SetActive(false);
                isCloseSign = false;
                if (notice3 != null && !notice3.rightButtonLink.Equals("Sc0003"))
                {
                    Application.LoadLevel(notice3.rightButtonLink);
                }
            }

        }

        /// <summary>
        /// Shows the next entry of noticeArr in the marquee label, wrapping to the first when the
        /// index reaches the length. It does nothing while noticeArr is null.
        /// </summary>
        private void showGG()
        {
            if (noticeArr != null)
            {
                if (noticeNum >= noticeArr.Length)
                {
                    noticeNum = 0;
                }
                label_gg.text = noticeArr[noticeNum];
                noticeNum++;
            }

        }

        /// <summary>
        /// Hands the update over to StringUtil.UpdateVersion.
        /// </summary>
        private void downloadRes(string downUrl)
        {
            StringUtil.UpdateVersion();
        }



        /// <summary>
        /// Heartbeat: an empty recharge request every 3 seconds. Any reply raises isRun, which
        /// keeps the 8-second reconnect in Update from firing.
        /// </summary>
        private void zhuoli()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();

                pclient.request("area.custHandler.recharge", msg, (data) =>
                {
                    isRun = true;
                });
            }
            catch (Exception ex)
            {
                Debuger.Log("exception 2190...");
            }

        }

        /// <summary>
        /// Creates a new client in PomeloClientUtils. The request methods pick it up through
        /// getPclient on their next send.
        /// </summary>
        private void reconnection()
        {
            PomeloClientUtils.CreatePclient();
        }

        /// <summary>
        /// Logs in again with the stored username, password, sid and player id when
        /// PomeloClientUtils raises isLJ. An OK reply refreshes the AppData profile and player id.
        /// </summary>
        private void login()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject msg = new JsonObject();
                msg.Add("username", AppData.username);
                msg.Add("password", AppData.password);
                msg.Add("sid", AppData.sid);
                msg.Add("playerId", AppData.playerId);

                pclient.request("connector.entryHandler.login", msg, (data) =>
                {
                    JsonData json = JsonMapper.ToObject(data.ToString());
                    if ((int)json["code"] == Code.OK)
                    {
                        AppData.username = (string)json["username"];
                        AppData.password = (string)json["password"];
                        AppData.nickname = (string)json["nickname"];
                        AppData.level = (int)json["level"];
                        AppData.roleId = (int)json["roleId"];
                        AppData.douNum = (int)json["douNum"];
                        AppData.playerId = (int)json["playerId"];
                        // Calls getPlayerInfo right away instead of waiting for the 15-second
                        // timer, so the screen reflects the new session at once.
                        getPlayerInfo();
                    }
                });
            }
            catch (Exception ex)
            {
            }
        }

    }

}
