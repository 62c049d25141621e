/*
 * Drives the on-screen table for a four-seat card game from shared static state. Each frame,
 * Update polls one-shot flags on SceneSet and CardShow. When SceneSet.iskaida is raised, it calls
 * PlayerStart to apply the move held in SceneSet.mj, then isPengg to show the choices offered to
 * seat 1. Seats are numbered 1 for the local player, 2 right, 3 top and 4 left, matching the
 * getSelftSprite, getRightSprite, getOtherSideSprite and getLeftSprite slot lookups. The local
 * hand lives in the static ArrayList stand, and its slot sprites are redrawn from that list, while
 * per-seat counters name discard objects and pick which stand slot to destroy next. A
 * once-a-second time() invoke counts times down from 16; zdTuoGuan and TuoGuanTing then choose a
 * move for seat 1 by writing SceneSet.action, cardId and actionLen, the same fields the button
 * handlers write, and on SceneSet.isend GameOver reveals every hand and fills the result panels.
 */
using UnityEngine;
using System.Collections;
using Pomelo.DotNetClient;
using SimpleJson;
using Lantatix.Model;
using LitJson;

namespace Lantatix.Sc0005
{
    public class PlayerCard : MonoBehaviour
    {
        private PomeloClient pclient;
        private int outCard;
        /// <summary>
        /// Per-seat discard counters for the right, left, top and own seat. Each *Chu method
        /// increments its counter before naming the new discard object, so the third right discard
        /// is named Rcouch3. deletechu rebuilds that name to remove the newest one. The counters
        /// only rise during a round; Start is the only place that sets them back to 0.
        /// </summary>
        public static int Rcount;
        public static int Lcount;
        public static int Tcount;
        public static int Pcount;
        /// <summary>
        /// Per-seat counts of stand slots already destroyed. Every removal in this class hits slot
        /// 14 minus the count, so slots go from 14 downward: with Lpeng at 0 the first removal
        /// takes slot 14, the next slot 13. A destroyed slot can no longer be found by the
        /// get*Sprite lookups.
        /// </summary>
        public static int Rpeng;
        public static int Lpeng;
        public static int Tpeng;
        public static int Ppeng;
        /// <summary>
        /// Number of melds built for the left seat. leftPeng raises it first and then moves the
        /// Majiang/left container up by 14 units per meld.
        /// </summary>
        public static int countL;
        /// <summary>
        /// Countdown value shown on djs. PlayerStart resets it to 16 after every move it applies,
        /// and time() lowers it by one per second down to 0. At 0, zdTuoGuan and the baooting check
        /// in Update may act for seat 1.
        /// </summary>
        public static int times;
        /// <summary>
        /// Card ids of the local hand as boxed ints. Slot sprites are filled from the end of the
        /// list backwards, so the element at index Count-1 lands in the lowest filled slot. Several
        /// methods call Sort before redrawing, which keeps equal ids adjacent; jygangOnClick
        /// depends on that.
        /// </summary>
        public static ArrayList stand;
        /// <summary>
        /// Raised when seat 1 has to answer a move. zdTuoGuan or TuoGuanTing consumes it by
        /// recording a choice and clearing it, and PlayerStart raises it again from the next offer
        /// list.
        /// </summary>
        public static bool isZdTuog;
        /// <summary>
        /// Guard for the one-time part of GameOver. It is true from Start and cleared on the first
        /// frame SceneSet.isend is seen, so the cleanup, Audios and Tanpai run once per round.
        /// </summary>
        public static bool isovers;
        private int count;
        private int countdown = 20;
        private bool ismusic;
        private bool iszdhu;
        private bool iscfj;
        private bool iszhuang;
        private int leftdepth;
        private int rightdepth;
        private bool ishu;
        /// <summary>
        /// Frame number of the cfji animation, from 1 to 17. ChongFj uses it both as the sprite
        /// name and as the stop condition.
        /// </summary>
        private int cfjicount;
        /// <summary>
        /// Set by tingOnClick and reset only in Start. While true, isPengg gives no button to
        /// offers 3 to 6, and TuoGuanTing stops recording hu by itself. Update then records hu once
        /// the countdown has run out.
        /// </summary>
        public static bool baooting;
        public static bool isLiaot;
        /// <summary>
        /// Set when the deal prompt appears and never cleared, so Update keeps disabling
        /// operateInfo on every 180th frame from then on.
        /// </summary>
        private bool isShowInfo;
		public static bool isOutcard;
        /// <summary>
        /// Counts 60-frame ticks while the Caozuo panel is active; reaching 5 hides the panel.
        /// </summary>
        private int keyerNum;
        /// <summary>
        /// Counts 60-frame ticks while any seat's peng label is enabled; reaching 2 hides all four
        /// labels and starts the count again.
        /// </summary>
        private int framCount;

        /// <summary>
        /// Static fields keep their values across scene loads in Unity, so every static the class
        /// uses is reset here. Without this, a new round would start with the previous round's
        /// discard counters, destroyed-slot counts, countdown and hand list.
        /// </summary>
        void Start()
        {
            framCount = 0;
            isLiaot = false;
            baooting = false;
            cfjicount = 1;
            countL = 0;
            ishu = false;
            leftdepth = 30;
            rightdepth = 30;
            iscfj = false;
            stand = new ArrayList();
            Rcount = 0;
            Pcount = 0;
            Lcount = 0;
            Tcount = 0;
            Rpeng = 0;
            Lpeng = 0;
            Tpeng = 0;
            Ppeng = 0;
            isZdTuog = false;
            // Same starting value PlayerStart uses whenever it restarts the countdown after a
            // move.
            times = 16;
            isovers = true;
            count = 0;
            ismusic = false;
            iszdhu = false;
            iszhuang = false;
            isShowInfo = false;
			isOutcard = false;
            keyerNum = 0;
        }

        /// <summary>
        /// Polls shared flags once per frame. The deal, the zhuang marker tween and each new move
        /// arrive as one-shot flags that Update clears as it handles them. Labels, panels and
        /// animations shown by those steps are hidden again by the frame-count checks further down.
        /// The chicken animation, both auto-play routines and the end-of-round routine then run on
        /// every frame, in that order.
        /// </summary>
        void Update()
        {
            // While the deal flag is up, each frame re-enables the four avatar tweens and hides
            // their ready marks. This repeats until the own avatar reaches its end position.
            if (SceneSet.isShowMJ)
            {
                WindowShows.leftuser.GetComponent<TweenPosition>().enabled = true;
                WindowShows.rightuser.GetComponent<TweenPosition>().enabled = true;
                WindowShows.playeruser.GetComponent<TweenPosition>().enabled = true;
                WindowShows.topuser.GetComponent<TweenPosition>().enabled = true;

                GameObject.Find("playeruser/isreading").GetComponent<UISprite>().enabled = false;

                GameObject.Find("leftuser/isreading").GetComponent<UISprite>().enabled = false;
                GameObject.Find("rightuser/isreading").GetComponent<UISprite>().enabled = false;
                GameObject.Find("topuser/isreading").GetComponent<UISprite>().enabled = false;

                // The own avatar's x reaching -260 is taken as the end of the entry tween. The
                // block below runs once, because isShowMJ is cleared at its end.
                if (WindowShows.playeruser.transform.localPosition.x <= -260)
                {
                    isLiaot = true;
                    WindowShows.dengdai.SetActive(false);

                    WindowShows.tableNum.enabled = false;
                    WindowShows.signInfo.enabled = false;
                    // With a service cost above zero, the prompt gets a second line quoting
                    // SceneSet.serCost; otherwise only the first line is shown.
                    if (SceneSet.serCost > 0)
                    {
                        WindowShows.operateInfo.text = "提示：点击玩家头像可查看信息并互动。\n本局收取服务费" + SceneSet.serCost.ToString() + "个豆豆";
                    } else
                    {
                        WindowShows.operateInfo.text = "提示：点击玩家头像可查看信息并互动。";
                    }
                    WindowShows.operateInfo.enabled = true;
                    isShowInfo = true;

                    if (WindowShows.SMS.activeSelf)
                    {
                        WindowShows.SMS.SetActive(false);
                    }
                    WindowShows.Button_mall.SetActive(true);
                    WindowShows.MahjongWindow.SetActive(true);
                    WindowShows.SelftCard.SetActive(true);
                    WindowShows.LeftCard.SetActive(true);
                    WindowShows.RightCard.SetActive(true);
                    WindowShows.OtherSideCard.SetActive(true);
                    // Slot 1 of each opponent stand is hidden at the start. Clock re-enables it
                    // for the ZhuangId seat, and later moves toggle it as that seat's newest card.
                    getLeftSprite(1).enabled = false;
                    getRightSprite(1).enabled = false;
                    getOtherSideSprite(1).enabled = false;

                    // Fills own slots from the hand list, last element first. When ZhuangId is 1,
                    // numbering starts at slot 1; otherwise it starts at slot 2. With three cards
                    // and ZhuangId 1, stand[2] goes to slot 1 and stand[0] to slot 3; with any
                    // other ZhuangId the same cards go to slots 2 to 4.
                    for (int i = stand.Count - 1; i >= 0; i--)
                    {
                        if (SceneSet.ZhuangId == 1)
                        {

                            getSelftSprite(stand.Count - i).spriteName = "P" + stand[i].ToString();

                        } else
                        {

                            getSelftSprite(stand.Count - i + 1).spriteName = "P" + stand[i].ToString();
                        }
                    }
                    // The separate playerMoCard object stays hidden until Clock shows it for
                    // ZhuangId 1, or PlayerStart shows it after action 1.
                    WindowShows.playerMoCard.SetActive(false);

                    // ZhuangZs starts the zhuang marker tween and raises iszhuang. The clock
                    // starts only when Update later sees that tween arrive.
                    ZhuangZs();
                    SceneSet.isShowMJ = false;
                    SceneSet.overShow = true;

                }
            }
            if (isShowInfo)
            {
                // The prompt is hidden on the next frame whose number is a multiple of 180. It
                // therefore stays visible for between 1 and 180 frames rather than a fixed time.
                if (Time.frameCount % 180 == 0)
                {
                    WindowShows.operateInfo.enabled = false;
                }
            }
            // While baooting is set and seat 1 is next, an expired countdown makes huOnClick
            // record action 9 on every frame the condition holds. nextActions is not checked here.
            if (times <= 0 && baooting == true && SceneSet.mj.nextActor == 1)
            {
                huOnClick();
            }
            if (iszhuang)
            {
                // Unity's Vector3 equality tolerates tiny differences, so this fires once the
                // tween has settled at its target. The block then shows the lianZhuang count,
                // starts the time() repeat with an immediate first call and lets Clock place
                // fangxiang. It also sets painumber to 55 until the first move reports cardNum.
                if (WindowShows.zhuang.transform.localPosition == WindowShows.zhuang.GetComponent<TweenPosition>().to)
                {
                    WindowShows.zhuang.GetComponentInChildren<UILabel>().enabled = true;
                    WindowShows.zhuang.GetComponentInChildren<UILabel>().text = SceneSet.lianZhuang.ToString();
                    iszhuang = false;
                    SceneSet.isdaMj = true;
                    WindowShows.shenpai.SetActive(true);
                    InvokeRepeating("time", 0f, 1f);
                    Clock();
                    WindowShows.painumber.text = "55";
                    CardShow.beforeOver = true;
                    WindowShows.Button_carmer.SetActive(true);
                }
            }
            // One-shot request from CardShow to start the time() repeat. It is cleared first so it
            // is handled only once.
            if (CardShow.openTime)
            {
                CardShow.openTime = false;
                InvokeRepeating("time", 0f, 1f);
            }
            // One-shot flag for each new move. PlayerStart updates the table and the seat-1 flags
            // from SceneSet.mj before isPengg decides which choice buttons seat 1 gets.
            if (SceneSet.iskaida)
            {
                SceneSet.iskaida = false;
				isOutcard=true;
                PlayerStart();
                isPengg();
                SceneSet.overShow = true;
            }

            // Hides the four peng labels together once framCount reaches 2. framCount rises on
            // frames that are multiples of 60, so a label shown at frame 100 is hidden at frame
            // 180, after the ticks at 120 and 180.
            if (WindowShows.Ppeng.enabled == true || WindowShows.Tpeng.enabled == true
                || WindowShows.Lpeng.enabled == true || WindowShows.Rpeng.enabled == true)
            {

                if (Time.frameCount % 60 == 0)
                {
                    framCount++;
                }
                if (framCount == 2)
                {
                    WindowShows.Ppeng.enabled = false;
                    WindowShows.Tpeng.enabled = false;
                    WindowShows.Lpeng.enabled = false;
                    WindowShows.Rpeng.enabled = false;
                    framCount = 0;
                }
            }
            // Only the first active animation in the order peng, gang, mend, pad is checked each
            // frame. It is deactivated once its non-looping run ends, which resetSa arranges, and
            // only then is the next one in the chain looked at.
            if (WindowShows.pengMJ.activeSelf == true)
            {
                if (WindowShows.pengMJ.GetComponent<UISpriteAnimation>().isPlaying == false)
                {
                    WindowShows.pengMJ.SetActive(false);
                }
            } else if (WindowShows.gangMJ.activeSelf == true)
            {
                if (WindowShows.gangMJ.GetComponent<UISpriteAnimation>().isPlaying == false)
                {
                    WindowShows.gangMJ.SetActive(false);
                }
            } else if (WindowShows.mendMJ.activeSelf == true)
            {
                if (WindowShows.mendMJ.GetComponent<UISpriteAnimation>().isPlaying == false)
                {
                    WindowShows.mendMJ.SetActive(false);
                }
            } else if (WindowShows.padMJ.activeSelf == true)
            {
                if (WindowShows.padMJ.GetComponent<UISpriteAnimation>().isPlaying == false)
                {
                    WindowShows.padMJ.SetActive(false);
                }
            }

            // zdTuoGuan clears isZdTuog after acting, so TuoGuanTing, which runs next, cannot
            // record a second choice for the same move in this frame.
            ChongFj();
            zdTuoGuan();
            TuoGuanTing();
            GameOver();
            // The Caozuo panel closes on the fifth 60-frame tick after it opens, between 241 and
            // 300 frames later. While it is inactive, the count is held at 0.
            if (WindowShows.Caozuo.activeSelf == true)
            {
                if (Time.frameCount % 60 == 0)
                {
                    keyerNum++;
                    if (keyerNum == 5)
                    {
                        keyerNum = 0;
                        WindowShows.Caozuo.SetActive(false);
                    }
                }
            } else
            {
                keyerNum = 0;
            }

        }

        /// <summary>
        /// Auto move for seat 1 once the countdown reaches 0. With no offer, or when the first
        /// offer is 2, it records action 2 with the last element of stand. Otherwise it records hu
        /// when 9 is among the offers and qi when it is not. It then sets SceneSet.istg, which lets
        /// TuoGuanTing answer later offers without waiting for the countdown.
        /// </summary>
        void zdTuoGuan()
        {
            if (times <= 0 && isZdTuog == true)
            {
                WindowShows.outCard.SetActive(false);
                Debuger.Log("xxxxxxxxxxxxxxxxx");
                WindowShows.robot.SetActive(true);
                WindowShows.bgbutton.SetActive(true);
                // The Count check short-circuits before nextActions[0] is read, so an empty offer
                // list never reaches the index and takes the action-2 branch.
                if (SceneSet.mj.nextActions.Count <= 0 || (int)SceneSet.mj.nextActions[0] == 2)
                {
                    SceneSet.action = 2;
                    // stand must hold at least one card here, since ArrayList throws
                    // ArgumentOutOfRangeException for index -1. Removing the element keeps stand
                    // in step with the card just recorded.
                    SceneSet.cardId = (int)stand[stand.Count - 1];
                    SceneSet.actionLen = SceneSet.lastactionLen;
                    stand.RemoveAt(stand.Count - 1);
                } else
                {
                    // iszdhu tells whether this offer holds a hu, so qi is the fallback otherwise.
                    iszdhu = false;
                    for (int i = 0; i < SceneSet.mj.nextActions.Count; i++)
                    {
                        if ((int)SceneSet.mj.nextActions [i] == 9)
                        {
                            Debuger.Log("hu...........");
                            WindowShows.robot.SetActive(false);
                            WindowShows.bgbutton.SetActive(false);
                            huOnClick();
                            iszdhu = true;
                            break;
                        }
                    }
                    if (!iszdhu)
                    {
                        qiOnClick();
                    }
                }
                // ischu is cleared together with isZdTuog. PlayerStart raises them again when the
                // next offer list for seat 1 contains action 2 or another code from 2 to 98.
                CardClick.ischu = false;
                isZdTuog = false;
                // From here on, TuoGuanTing records a choice for seat 1 every time isZdTuog is
                // raised. GameOver clears istg at the end of the round.
                SceneSet.istg = true;

            }
        }

        /// <summary>
        /// Runs while SceneSet.istg is set and answers at once, without waiting for the countdown.
        /// It makes the same choice as zdTuoGuan, except when baooting is set: then it never
        /// records hu itself. It records qi when 9 is not offered and nothing when it is, leaving
        /// hu to Update's countdown check.
        /// </summary>
        void TuoGuanTing()
        {
            if (SceneSet.istg == true && isZdTuog == true)
            {
                Debuger.Log("yyyyyyyyyyyyyyyyyyyyyyyyyyyy");
                if (SceneSet.mj.nextActions.Count <= 0 || (int)SceneSet.mj.nextActions[0] == 2)
                {
                    SceneSet.action = 2;
                    // Same last-card choice as zdTuoGuan; an empty stand would make the index -1
                    // and throw.
                    SceneSet.cardId = (int)stand[stand.Count - 1];
                    Debuger.Log(SceneSet.cardId);
                    SceneSet.actionLen = SceneSet.lastactionLen;
                    stand.RemoveAt(stand.Count - 1);
                } else
                {
                    iszdhu = false;
                    if (!baooting)
                    {
                        for (int i = 0; i < SceneSet.mj.nextActions.Count; i++)
                        {
                            if ((int)SceneSet.mj.nextActions [i] == 9)
                            {
                                Debuger.Log("hu...........");
                                WindowShows.robot.SetActive(false);
                                WindowShows.bgbutton.SetActive(false);
                                huOnClick();
                                iszdhu = true;
                                break;
                            }
                        }
                        if (!iszdhu)
                        {
                            qiOnClick();
                        }
                    } else
                    {
                        for (int i = 0; i < SceneSet.mj.nextActions.Count; i++)
                        {
                            if ((int)SceneSet.mj.nextActions [i] == 9)
                            {
                                iszdhu = true;
                                break;
                            }
                        }
                        if (!iszdhu)
                        {
                            qiOnClick();
                        }
                    }
                }
                // isZdTuog is cleared even when nothing was recorded, so the same offer is not
                // handled again on the next frame.
                isZdTuog = false;
                CardClick.ischu = false;
            }
        }

        /// <summary>
        /// Called once per second by InvokeRepeating. It lowers times without going below 0 and,
        /// while seat 1 must act, plays the jis sound on the tick that reaches 5. It then writes
        /// the two digits to the djs sprites.
        /// </summary>
        void time()
        {
            if (times > 0)
            {
                times--;
            } else
            {
                times = 0;
            }
            if (isZdTuog)
            {
                // The sound starts only on the tick where times is 5 and is stopped on the next
                // tick, provided isZdTuog is still set then.
                if (times == 5)
                {
                    GameObject.Find("jis").GetComponent<AudioSource>().Play();
                } else
                {
                    GameObject.Find("jis").GetComponent<AudioSource>().Stop();
                }
            }
            // Sprite names are the digits: times 16 gives "1" in child 0 and "6" in child 1, and
            // times 7 gives "0" and "7". The clamp above keeps the value from going negative, so
            // no sprite name ever gets a minus sign.
            WindowShows.djs.GetComponentsInChildren<UISprite>() [1].spriteName = (times % 10).ToString();
            WindowShows.djs.GetComponentsInChildren<UISprite>() [0].spriteName = (times / 10).ToString();
        }

        /// <summary>
        /// Places fangxiang at the ZhuangId seat. For seat 1 it also shows playerMoCard and raises
        /// ischu and isZdTuog, so zdTuoGuan records a discard if the countdown runs out first. For
        /// seats 2 to 4 it shows their slot 1.
        /// </summary>
        void Clock()
        {
            switch (SceneSet.ZhuangId)
            {
                case 1:
                    WindowShows.playerMoCard.SetActive(true);
				isOutcard = true;
                    CardClick.ischu = true;
                    isZdTuog = true;
                    WindowShows.fangxiang.transform.localPosition = new Vector3(0, -27, 0);
                    WindowShows.fangxiang.transform.eulerAngles = new Vector3(0, 0, 180);
                    break;
                case 2:
                    getRightSprite(1).enabled = true;
                    WindowShows.fangxiang.transform.localPosition = new Vector3(100, 50, 0);
                    WindowShows.fangxiang.transform.eulerAngles = new Vector3(0, 0, 270);
                    break;
                case 3:
                    getOtherSideSprite(1).enabled = true;
                    WindowShows.fangxiang.transform.localPosition = new Vector3(0, 90, 0);
                    WindowShows.fangxiang.transform.eulerAngles = new Vector3(0, 0, 0);
                    break;
                case 4:
                    getLeftSprite(1).enabled = true;
                    WindowShows.fangxiang.transform.localPosition = new Vector3(-107, 50, 0);
                    WindowShows.fangxiang.transform.eulerAngles = new Vector3(0, 0, 90);
                    break;

            }
        }

        /// <summary>
        /// Shows the zhuang marker with its label hidden and points its tween at the ZhuangId
        /// seat's corner. Setting iszhuang hands over to Update, which reveals the label and starts
        /// the clock when the marker arrives.
        /// </summary>
        void ZhuangZs()
        {
            WindowShows.zhuang.SetActive(true);
            WindowShows.zhuang.GetComponentInChildren<UILabel>().enabled = false;
            TweenPosition tp = WindowShows.zhuang.GetComponent<TweenPosition>();
            switch (SceneSet.ZhuangId)
            {
                case 1:
                    tp.enabled = true;
                    tp.to = new Vector3(0, -230, 0);
                    break;
                case 2:
                    tp.enabled = true;
                    tp.to = new Vector3(350, -128, 0);
                    break;
                case 3:
                    tp.enabled = true;
                    tp.to = new Vector3(-286, 188, 0);
                    break;
                case 4:
                    tp.enabled = true;
                    tp.to = new Vector3(-378, -30, 0);
                    break;
            }
            iszhuang = true;
        }


        /// <summary>
        /// Looks up slot number slot of the left stand by hierarchy path on each call; slot 14, for
        /// example, is leftstand/left14. GameObject.Find returns only active objects, so the slot
        /// must exist and be active, or GetComponent is called on null and throws.
        /// </summary>
        public static UISprite getLeftSprite(int slot)
        {
            return GameObject.Find("leftstand/left" + slot).GetComponent<UISprite>();
        }

        public static UISprite getRightSprite(int slot)
        {
            return GameObject.Find("rightstand/right" + slot).GetComponent<UISprite>();
        }

        public static UISprite getOtherSideSprite(int slot)
        {
            return GameObject.Find("topstand/top" + slot).GetComponent<UISprite>();
        }

        /// <summary>
        /// Own slots differ from the opponents': the sprite sits on a Background child. Callers
        /// therefore use transform.parent to move or destroy the slot object itself.
        /// </summary>
        public static UISprite getSelftSprite(int slot)
        {
            return GameObject.Find("playerstand/player" + slot + "/Background").GetComponent<UISprite>();
        }

        /// <summary>
        /// Applies the move in SceneSet.mj to the table: the outer switch picks the seat from actor
        /// and the inner one the action code. After the inner switch, each seat restarts the
        /// countdown at 16, places or hides fangxiang and shows the isChicken overlays. Finally, if
        /// seat 1 acts next, its offers set isZdTuog and ischu.
        /// </summary>
        void PlayerStart()
        {
            switch (SceneSet.mj.actor)
            {
                case 1:
                    switch (SceneSet.mj.action)
                    {
                        case 1:
                            // Action 1 for seat 1 first redraws every own slot from stand and
                            // lowers it to y 0, so a raised card drops back. Slots run from 2 to
                            // Count+1, leaving slot 1 out.
                            for (int i = stand.Count - 1; i >= 0; i--)
                            {

                                getSelftSprite(stand.Count - i + 1).spriteName = "P" + stand[i].ToString();
                                getSelftSprite(stand.Count - i + 1).transform.parent.gameObject.transform.localPosition = new Vector3(getSelftSprite(stand.Count - i + 1).transform.parent.gameObject.transform.localPosition.x, 0, 0);
                            }
						// Cleared along with the redraw because no slot is raised any more.
						CardClick.raisedCard = null;
                        GameObject.Find("Majiang/player").GetComponent<UITable>().repositionNow = true;
                        WindowShows.playerMoCard.SetActive(true);
                        // The new card is shown on playerMoCard, not in a slot. It is appended to
                        // stand only after the redraw, so the slots keep showing only the older
                        // cards.
                        WindowShows.playerMoCard.GetComponentInChildren<UISprite>().spriteName = "P" + SceneSet.mj.cardId;
                        // PlayerPrefs.GetInt returns 0 for a missing key, so button sound is on by
                        // default. The value 1 turns it off; anything else enables it at the
                        // stored soundValue volume. isPengg applies the same rule to each choice
                        // button.
                        if (PlayerPrefs.GetInt("sound") == 1)
                        {
						 	WindowShows.playerMoCard.GetComponent<UIButtonSound>().enabled = false;
							
                        } else
                        {
						 	WindowShows.playerMoCard.GetComponent<UIButtonSound>().enabled = true;
                            WindowShows.playerMoCard.GetComponent<UIButtonSound>().volume = PlayerPrefs.GetFloat("soundValue");
                        }
						stand.Add(SceneSet.mj.cardId);

                        // Shows the card count reported with this move.
                        WindowShows.painumber.text = SceneSet.mj.cardNum.ToString();

                        break;
                        case 2:
                            // Voice for action 2, played only when isChicken is 0; for values 1
                            // and 3 the block after the switch plays a yaoji clip instead. An odd
                            // roleId picks the M objects and an even one the W objects. Cards 11
                            // and 12 choose one of two variants and 31 one of three, so card 31
                            // for an odd role plays M31_1, M31_2 or M31_3.
                            if (SceneSet.mj.isChicken == 0)
                        {
						
							if(SceneSet.player1.roleId%2==1){
								if (SceneSet.mj.cardId == 11)
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 12)
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 31)
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId + "_" + randomint(3)).GetComponent<AudioSource>().Play();
                                } else
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId).GetComponent<AudioSource>().Play();
                                }
						
							}else{
								
								
								if (SceneSet.mj.cardId == 11)
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 12)
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 31)
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId + "_" + randomint(3)).GetComponent<AudioSource>().Play();
                                } else
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId).GetComponent<AudioSource>().Play();
                                }
								
							}
						
						
                        }
						// Clears the other seats' last-discard highlights before playerChu shows
						// seat 1's.
						CardClick.goname=string.Empty;
                        WindowShows.Tchu.enabled = false;
                        WindowShows.Tchubg.SetActive(false);
                        WindowShows.Lchu.enabled = false;
                        WindowShows.Lchubg.SetActive(false);
                        WindowShows.Rchu.enabled = false;
                        WindowShows.Rchubg.SetActive(false);
                        playerChu();
                        break;
                        case 3:
                            // Action 3 shows and restarts the animation. playerPeng takes two
                            // matching cards from stand plus the newest discard of preActor and
                            // builds the meld, and the meld's fourth sprite is then hidden so
                            // three cards show.
                            WindowShows.pengMJ.SetActive(true);
                        resetSa(WindowShows.pengMJ);
                        playerPeng();
                        // Finds the meld playerPeng just created by the name pengP plus cardId.
                        // Index 3 is the fourth UISprite found under it.
                        GameObject.Find("pengP" + SceneSet.mj.cardId).GetComponentsInChildren<UISprite>() [3].enabled = false;
                        WindowShows.Ppeng.enabled = true;
                        WindowShows.Ppeng.spriteName = "peng3";
                        WindowShows.Ppeng.MakePixelPerfect();
					CardClick.raisedCard = null;
                        WindowShows.Ppeng.MakePixelPerfect();
						
						if(SceneSet.player1.roleId%2==1){
							GameObject.Find("Mpeng" + randomint(4)).GetComponent<AudioSource>().Play();
						}else{
							GameObject.Find("Wpeng" + randomint(4)).GetComponent<AudioSource>().Play();
						}
						
                        break;
                        case 4:
                            // Action 4: playerPeng takes three cards from stand plus the discard,
                            // and all four meld sprites stay visible.
                            WindowShows.gangMJ.SetActive(true);
                        resetSa(WindowShows.gangMJ);
                        playerPeng();
                        WindowShows.Ppeng.enabled = true;
                        WindowShows.Ppeng.spriteName = "peng4";
                        WindowShows.Ppeng.MakePixelPerfect();
						if(SceneSet.player1.roleId%2==1){
							GameObject.Find("Mmg" + randomint(3)).GetComponent<AudioSource>().Play();
						}else{
							GameObject.Find("Wmg" + randomint(3)).GetComponent<AudioSource>().Play();
						}
                        break;
                        case 5:
                            // Action 5 removes no discard: playerMoCard is hidden and PP(4)
                            // removes four copies from stand. The fourth meld sprite then gets the
                            // playerG face with its own scale and position.
                            WindowShows.mendMJ.SetActive(true);
                        resetSa(WindowShows.mendMJ);
                        WindowShows.playerMoCard.SetActive(false);
                        playerPeng();
                        UISprite butou5 = GameObject.Find("pengP" + SceneSet.mj.cardId).GetComponentsInChildren<UISprite>() [3];
                        butou5.spriteName = "playerG";
                        butou5.transform.localScale = new Vector3(54, 78, 1);
                        butou5.transform.localPosition = new Vector3(72, 6.5f, -1);
                        WindowShows.Ppeng.enabled = true;
                        WindowShows.Ppeng.spriteName = "peng5";
                        WindowShows.Ppeng.MakePixelPerfect();
					if(SceneSet.player1.roleId%2==1){
						GameObject.Find("Mag" + randomint(2)).GetComponent<AudioSource>().Play();
					}else{
						GameObject.Find("Wag" + randomint(2)).GetComponent<AudioSource>().Play();
					}
                        break;
                        case 6:
                            // Action 6 changes a meld that already exists. pzp drops the card from
                            // stand, and the fourth sprite of pengP plus cardId is shown again. No
                            // new meld is built, so an active meld with that name must already be
                            // there, or Find returns null.
                            WindowShows.padMJ.SetActive(true);
                        resetSa(WindowShows.padMJ);
                        WindowShows.playerMoCard.SetActive(false);
                        pzp();
                        GameObject.Find("pengP" + SceneSet.mj.cardId).GetComponentsInChildren<UISprite>() [3].enabled = true;
                        WindowShows.Ppeng.enabled = true;
                        WindowShows.Ppeng.spriteName = "peng6";
                        WindowShows.Ppeng.MakePixelPerfect();
						if(SceneSet.player1.roleId%2==1){
							GameObject.Find("Mzwg" + randomint(2)).GetComponent<AudioSource>().Play();
						}else{
							GameObject.Find("Wzwg" + randomint(2)).GetComponent<AudioSource>().Play();
						}
                        break;
                        case 7:
						
						if(SceneSet.player1.roleId%2==1){
							GameObject.Find("Mbaoting").GetComponent<AudioSource>().Play();
						}else{
							GameObject.Find("Wbaoting").GetComponent<AudioSource>().Play();
						}
						
						// After action 7 for seat 1, isZdTuog is dropped for this move and istg is
						// raised, so TuoGuanTing answers each later offer at once.
						isZdTuog = false;
						SceneSet.istg = true;
						WindowShows.playerbaoting.SetActive(true);
                        break;
                        case 9:
                            // Action 9 with playerMoCard showing takes one copy of the card out of
                            // stand. With playerMoCard hidden, the newest discard of preActor is
                            // removed instead, unless the previous action was 6. No action-6 path
                            // creates a discard object, so deletechu would otherwise remove an
                            // older one.
                            if (WindowShows.playerMoCard.activeSelf == true)
                        {
                            for (int i = 0; i < stand.Count; i++)
                            {

                                // Removes only the first matching element, then stops.
                                if ((int)stand[i] == SceneSet.mj.cardId)
                                {
                                    stand.RemoveAt(i);
                                    break;
                                }
                            }
                        }
                        if (WindowShows.playerMoCard.activeSelf == false)
                        {
                            if (SceneSet.mj.preAction != 6)
                            {
                                deletechu(SceneSet.mj.preActor);
                            }
                            WindowShows.playerMoCard.SetActive(true);
                        }
                        // stand is sorted, and the card is drawn in slot 1 with the Pe face set.
                        // The drawn-card object also loses its button sound and scale effect.
                        stand.Sort();
                        getSelftSprite(1).spriteName = "Pe" + SceneSet.mj.cardId;
                        getSelftSprite(1).MakePixelPerfect();
                        WindowShows.playerMoCard.GetComponent<UIButtonSound>().enabled = false;
                        WindowShows.playerMoCard.GetComponent<UIButtonScale>().enabled = false;
                        // Destroying CardClick on the drawn card is final for this round. It is
                        // not re-added anywhere.
                        Destroy(WindowShows.playerMoCard.GetComponent<CardClick>());
                        Debuger.Log("PlayerHu");
                        break;
                        case 10:
                            // Action 10 takes four copies from stand with PP(4), removes no
                            // discard and builds a new meld.
                            WindowShows.playerMoCard.SetActive(false);
                        playerPeng();
                        WindowShows.Ppeng.enabled = true;
                        WindowShows.Ppeng.spriteName = "peng2";
                        WindowShows.Ppeng.MakePixelPerfect();
						if(SceneSet.player1.roleId%2==1){
							 GameObject.Find("Mmg2").GetComponent<AudioSource>().Play();
						}else{
							GameObject.Find("Wmg2").GetComponent<AudioSource>().Play();
						}
                        break;
                    }
                    // With two or more offers pending, or after actions 7, 8 or 9, fangxiang is
                    // hidden. Otherwise it is placed where Clock places it for seat 1. The
                    // countdown restarts at 16 in both branches.
                    if (SceneSet.mj.nextActions.Count >= 2 || SceneSet.mj.action == 7 || SceneSet.mj.action == 8 || SceneSet.mj.action == 9)
                    {
                        WindowShows.fangxiang.SetActive(false);
                        times = 16;
                    } else
                    {
                        WindowShows.fangxiang.SetActive(true);
                        WindowShows.fangxiang.transform.localPosition = new Vector3(0, -27, 0);
                        WindowShows.fangxiang.transform.eulerAngles = new Vector3(0, 0, 180);
                        times = 16;
                    }
                    // isChicken 1 plays the cfji animation and a yaoji voice for the acting seat
                    // and marks that seat's badge chong. Value 2 marks preActor's badge ze. Value
                    // 3 plays the animation and marks preActor's badge chong, with the voice
                    // picked by that seat's player. preActor 1 to 4 map to the p, r, t and l
                    // badges.
                    if (SceneSet.mj.isChicken == 1)
                    {
                        WindowShows.cfji.enabled = true;
                        iscfj = true;
					if(SceneSet.player1.roleId%2==1){
						GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
					}else{
						GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();
					}
                        WindowShows.pchongji.enabled = true;
                        WindowShows.pchongji.spriteName = "chong";

                    } else if (SceneSet.mj.isChicken == 2)
                    {
                        if (SceneSet.mj.preActor == 1)
                        {
						
                            WindowShows.pchongji.enabled = true;
                            WindowShows.pchongji.spriteName = "ze";
                        } else if (SceneSet.mj.preActor == 2)
                        {
						
						
                            WindowShows.rchongji.enabled = true;
                            WindowShows.rchongji.spriteName = "ze";
                        } else if (SceneSet.mj.preActor == 3)
                        {
						
						
                            WindowShows.tchongji.enabled = true;
                            WindowShows.tchongji.spriteName = "ze";
                        } else if (SceneSet.mj.preActor == 4)
                        {
						
                            WindowShows.lchongji.enabled = true;
                            WindowShows.lchongji.spriteName = "ze";
                        }

                    } else if (SceneSet.mj.isChicken == 3)
                    {
                        WindowShows.cfji.enabled = true;
                        iscfj = true;
                        if (SceneSet.mj.preActor == 1)
                        {
					if(SceneSet.player1.roleId%2==1){
						GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
					}else{
						GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();
					}
                            WindowShows.pchongji.enabled = true;
                            WindowShows.pchongji.spriteName = "chong";
                        } else if (SceneSet.mj.preActor == 2)
                        {
					
					if(SceneSet.player2.roleId%2==1){
						GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
					}else{
						GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();
					}
                            WindowShows.rchongji.enabled = true;
                            WindowShows.rchongji.spriteName = "chong";
                        } else if (SceneSet.mj.preActor == 3)
                        {
					
					if(SceneSet.player3.roleId%2==1){
						GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
					}else{
						GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();
					}
						
                            WindowShows.tchongji.enabled = true;
                            WindowShows.tchongji.spriteName = "chong";
                        } else if (SceneSet.mj.preActor == 4)
                        {
					
					if(SceneSet.player4.roleId%2==1){
						GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
					}else{
						GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();
					}
						
                            WindowShows.lchongji.enabled = true;
                            WindowShows.lchongji.spriteName = "chong";
                        }
                    }
                    break;
                // Right seat, actor 2. Opponent hands are not kept as id lists, so every case here
                // works only on slot sprites, discard objects and melds.
                case 2:
                    switch (SceneSet.mj.action)
                {
                    case 1:
                        // Slot 1 is shown as this seat's newest card.
                        getRightSprite(1).enabled = true;


                        WindowShows.painumber.text = SceneSet.mj.cardNum.ToString();
                        break;
                    case 2:
                        if (SceneSet.mj.isChicken == 0)
                        {
                            if (SceneSet.player2.roleId % 2 == 1)
                            {
                                if (SceneSet.mj.cardId == 11)
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 12)
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 31)
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId + "_" + randomint(3)).GetComponent<AudioSource>().Play();
                                } else
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId).GetComponent<AudioSource>().Play();
                                }
                            } else
                            {

                                if (SceneSet.mj.cardId == 11)
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 12)
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 31)
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId + "_" + randomint(3)).GetComponent<AudioSource>().Play();
                                } else
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId).GetComponent<AudioSource>().Play();
                                }

                            }
                        }
                        WindowShows.Lchu.enabled = false;
                        WindowShows.Lchubg.SetActive(false);
                        WindowShows.Tchu.enabled = false;
                        WindowShows.Tchubg.SetActive(false);
                        WindowShows.Pchu.enabled = false;
                        WindowShows.Pchubg.SetActive(false);
                        // rightChu places the discard. When slot 1 is already hidden, it also
                        // removes a high stand slot, since no newest card is showing to be played.
                        rightChu();

                        break;
                    case 3:
                        WindowShows.pengMJ.SetActive(true);
                        resetSa(WindowShows.pengMJ);
                        rightPeng();
                        WindowShows.Rpeng.enabled = true;
                        WindowShows.Rpeng.spriteName = "peng3";
                        WindowShows.Rpeng.MakePixelPerfect();
                        // The meld is found by pengR plus cardId, the name rightPeng gives it.
                        GameObject.Find("pengR" + SceneSet.mj.cardId).GetComponentsInChildren<UISprite>() [3].enabled = false;
                        if (SceneSet.player2.roleId % 2 == 1)
                        {
                            GameObject.Find("Mpeng" + randomint(4)).GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wpeng" + randomint(4)).GetComponent<AudioSource>().Play();

                        }
                        break;
                    case 4:
                        WindowShows.gangMJ.SetActive(true);
                        resetSa(WindowShows.gangMJ);
                        WindowShows.Rpeng.enabled = true;
                        WindowShows.Rpeng.spriteName = "peng4";
                        WindowShows.Rpeng.MakePixelPerfect();
                        rightPeng();
                        if (SceneSet.player2.roleId % 2 == 1)
                        {
                            GameObject.Find("Mmg" + randomint(3)).GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wmg" + randomint(3)).GetComponent<AudioSource>().Play();

                        }
                        break;
                    case 5:
                        WindowShows.mendMJ.SetActive(true);
                        resetSa(WindowShows.mendMJ);
                        getRightSprite(1).enabled = false;
                        rightPeng();
                        // For action 5, the fourth meld sprite takes the ltG face at 37 by 29; the
                        // left seat uses the same face at 36 by 28.
                        UISprite butou5 = GameObject.Find("pengR" + SceneSet.mj.cardId).GetComponentsInChildren<UISprite>() [3];
                        butou5.spriteName = "ltG";
                        butou5.transform.localScale = new Vector3(37, 29, 1);
                        WindowShows.Rpeng.enabled = true;
                        WindowShows.Rpeng.spriteName = "peng5";
                        WindowShows.Rpeng.MakePixelPerfect();
                        if (SceneSet.player2.roleId % 2 == 1)
                        {
                            GameObject.Find("Mag" + randomint(2)).GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wag" + randomint(2)).GetComponent<AudioSource>().Play();
                        }
                        break;
                    case 6:
                        WindowShows.padMJ.SetActive(true);
                        resetSa(WindowShows.padMJ);
                        getRightSprite(1).enabled = false;
                        // Action 6 for an opponent hides slot 1 and shows the fourth sprite of the
                        // existing meld. No slot is destroyed and no new meld is built.
                        GameObject.Find("pengR" + SceneSet.mj.cardId).GetComponentsInChildren<UISprite>() [3].enabled = true;
                        WindowShows.Rpeng.enabled = true;
                        WindowShows.Rpeng.spriteName = "peng6";
                        WindowShows.Rpeng.MakePixelPerfect();
                        if (SceneSet.player2.roleId % 2 == 1)
                        {
                            GameObject.Find("Mzwg" + randomint(2)).GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wzwg" + randomint(2)).GetComponent<AudioSource>().Play();
                        }
                        break;

                case 7:
                        WindowShows.rightbaoting.SetActive(true);
                        if (SceneSet.player2.roleId % 2 == 1)
                        {
                            GameObject.Find("Mbaoting").GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wbaoting").GetComponent<AudioSource>().Play();
                        }

                        break;
                    case 9:
                        // Action 9: if slot 1 is hidden, the newest discard of preActor is
                        // removed, unless the previous action was 6. Slot 1 then shows R plus
                        // cardId, moved to y 5 and z -1.
                        if (getRightSprite(1).enabled == false)
                        {
                            if (SceneSet.mj.preAction != 6)
                            {
                                deletechu(SceneSet.mj.preActor);
                            }
                            getRightSprite(1).enabled = true;
                        }
                        getRightSprite(1).spriteName = "R" + SceneSet.mj.cardId;
                        getRightSprite(1).MakePixelPerfect();

                        getRightSprite(1).transform.localPosition = new Vector3(getRightSprite(1).transform.localPosition.x, 5, -1);
                        Debuger.Log("RightHu");
                        break;
                    case 10:
                        getRightSprite(1).enabled = false;
                        rightPeng();
                        WindowShows.Rpeng.enabled = true;
                        WindowShows.Rpeng.spriteName = "peng2";
                        WindowShows.Rpeng.MakePixelPerfect();
                        if (SceneSet.player2.roleId % 2 == 1)
                        {
                            GameObject.Find("Mmg2").GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wmg2").GetComponent<AudioSource>().Play();

                        }
                        break;
                }
                    // Same fangxiang rule as seat 1, placed at the right seat's position.
                    if (SceneSet.mj.nextActions.Count >= 2 || SceneSet.mj.action == 7 || SceneSet.mj.action == 8 || SceneSet.mj.action == 9)
                    {
                        WindowShows.fangxiang.SetActive(false);
                        times = 16;
                    } else
                    {
                        WindowShows.fangxiang.SetActive(true);
                        WindowShows.fangxiang.transform.localPosition = new Vector3(100, 50, 0);
                        WindowShows.fangxiang.transform.eulerAngles = new Vector3(0, 0, 270);
                        times = 16;
                    }
                    // Same isChicken handling as seat 1, with the rchongji badge and player2's
                    // roleId choosing the voice for value 1.
                    if (SceneSet.mj.isChicken == 1)
                    {
                        WindowShows.cfji.enabled = true;
                        iscfj = true;
                        if (SceneSet.player2.roleId % 2 == 1)
                        {
                            GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();
                        }
                        WindowShows.rchongji.enabled = true;
                        WindowShows.rchongji.spriteName = "chong";
                    } else if (SceneSet.mj.isChicken == 2)
                    {
                        if (SceneSet.mj.preActor == 1)
                        {
                            WindowShows.pchongji.enabled = true;
                            WindowShows.pchongji.spriteName = "ze";
                        } else if (SceneSet.mj.preActor == 2)
                        {
                            WindowShows.rchongji.enabled = true;
                            WindowShows.rchongji.spriteName = "ze";
                        } else if (SceneSet.mj.preActor == 3)
                        {
                            WindowShows.tchongji.enabled = true;
                            WindowShows.tchongji.spriteName = "ze";
                        } else if (SceneSet.mj.preActor == 4)
                        {
                            WindowShows.lchongji.enabled = true;
                            WindowShows.lchongji.spriteName = "ze";
                        }
                    } else if (SceneSet.mj.isChicken == 3)
                    {
                        WindowShows.cfji.enabled = true;
                        iscfj = true;
                        if (SceneSet.mj.preActor == 1)
                        {
                            if (SceneSet.player1.roleId % 2 == 1)
                            {
                                GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                            } else
                            {
                                GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();
                            }

                            WindowShows.pchongji.enabled = true;
                            WindowShows.pchongji.spriteName = "chong";
                        } else if (SceneSet.mj.preActor == 2)
                        {
                            if (SceneSet.player2.roleId % 2 == 1)
                            {
                                GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                            } else
                            {
                                GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();

                            }
                            WindowShows.rchongji.enabled = true;
                            WindowShows.rchongji.spriteName = "chong";
                        } else if (SceneSet.mj.preActor == 3)
                        {
                            if (SceneSet.player3.roleId % 2 == 1)
                            {
                                GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                            } else
                            {
                                GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();

                            }
                            WindowShows.tchongji.enabled = true;
                            WindowShows.tchongji.spriteName = "chong";
                        } else if (SceneSet.mj.preActor == 4)
                        {
                            if (SceneSet.player4.roleId % 2 == 1)
                            {
                                GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                            } else
                            {
                                GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();

                            }
                            WindowShows.lchongji.enabled = true;
                            WindowShows.lchongji.spriteName = "chong";
                        }
                    }
                    break;
                // Top seat, actor 3: it mirrors the right seat with the top slots, Tcouch discards
                // and Tpeng melds.
                case 3:
                    switch (SceneSet.mj.action)
                {
                    case 1:
                        getOtherSideSprite(1).enabled = true;
                        WindowShows.painumber.text = SceneSet.mj.cardNum.ToString();
                        break;
                    case 2:
                        if (SceneSet.mj.isChicken == 0)
                        {
                            if (SceneSet.player3.roleId % 2 == 1)
                            {
                                if (SceneSet.mj.cardId == 11)
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 12)
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 31)
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId + "_" + randomint(3)).GetComponent<AudioSource>().Play();
                                } else
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId).GetComponent<AudioSource>().Play();
                                }
                            } else
                            {

                                if (SceneSet.mj.cardId == 11)
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 12)
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 31)
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId + "_" + randomint(3)).GetComponent<AudioSource>().Play();
                                } else
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId).GetComponent<AudioSource>().Play();
                                }

                            }
                        }
                        WindowShows.Lchu.enabled = false;
                        WindowShows.Lchubg.SetActive(false);
                        WindowShows.Rchu.enabled = false;
                        WindowShows.Rchubg.SetActive(false);
                        WindowShows.Pchu.enabled = false;
                        WindowShows.Pchubg.SetActive(false);
                        topChu();
                        break;
                    case 3:
                        WindowShows.pengMJ.SetActive(true);
                        resetSa(WindowShows.pengMJ);
                        topPeng();
                        // The top meld name is built the same way topPeng builds it, from 50 minus
                        // cardId, so card 21 gives Tpeng29.
                        GameObject.Find("Tpeng" + (50 - SceneSet.mj.cardId)).GetComponentsInChildren<UISprite>() [3].enabled = false;
                        WindowShows.Tpeng.enabled = true;
                        WindowShows.Tpeng.spriteName = "peng3";
                        WindowShows.Tpeng.MakePixelPerfect();
                        if (SceneSet.player3.roleId % 2 == 1)
                        {
                            GameObject.Find("Mpeng" + randomint(4)).GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wpeng" + randomint(4)).GetComponent<AudioSource>().Play();

                        }
                        break;
                    case 4:
                        WindowShows.gangMJ.SetActive(true);
                        resetSa(WindowShows.gangMJ);
                        topPeng();
                        WindowShows.Tpeng.enabled = true;
                        WindowShows.Tpeng.spriteName = "peng4";
                        WindowShows.Tpeng.MakePixelPerfect();
                        if (SceneSet.player3.roleId % 2 == 1)
                        {
                            GameObject.Find("Mmg" + randomint(3)).GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wmg" + randomint(3)).GetComponent<AudioSource>().Play();

                        }
                        break;
                    case 5:
                        WindowShows.mendMJ.SetActive(true);
                        resetSa(WindowShows.mendMJ);
                        getOtherSideSprite(1).enabled = false;
                        topPeng();
                        // Action 5 face for the top meld is topG at 34 by 48, the same scale top
                        // discards use.
                        UISprite butou5 = GameObject.Find("Tpeng" + (50 - SceneSet.mj.cardId)).GetComponentsInChildren<UISprite>() [3];
                        butou5.spriteName = "topG";
                        butou5.transform.localScale = new Vector3(34, 48, 1);
                        WindowShows.Tpeng.enabled = true;
                        WindowShows.Tpeng.spriteName = "peng5";
                        WindowShows.Tpeng.MakePixelPerfect();
                        if (SceneSet.player3.roleId % 2 == 1)
                        {
                            GameObject.Find("Mag" + randomint(2)).GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wag" + randomint(2)).GetComponent<AudioSource>().Play();
                        }
                        break;
                    case 6:
                        WindowShows.padMJ.SetActive(true);
                        resetSa(WindowShows.padMJ);
                        getOtherSideSprite(1).enabled = false;
                        GameObject.Find("Tpeng" + (50 - SceneSet.mj.cardId)).GetComponentsInChildren<UISprite>() [3].enabled = true;
                        WindowShows.Tpeng.enabled = true;
                        WindowShows.Tpeng.spriteName = "peng6";
                        WindowShows.Tpeng.MakePixelPerfect();
                        if (SceneSet.player3.roleId % 2 == 1)
                        {
                            GameObject.Find("Mzwg" + randomint(2)).GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wzwg" + randomint(2)).GetComponent<AudioSource>().Play();
                        }
                        break;
                case 7:
					
					    if (SceneSet.player3.roleId % 2 == 1)
                        {
							GameObject.Find("Mbaoting").GetComponent<AudioSource>().Play();
                        } else
                        {
							GameObject.Find("Wbaoting").GetComponent<AudioSource>().Play();
                        }
						WindowShows.topbaoting.SetActive(true);
                        break;
                    case 9:
                        // Action 9 for the top seat shows the card in slot 1 without resizing or
                        // moving it.
                        if (getOtherSideSprite(1).enabled == false)
                        {
                            if (SceneSet.mj.preAction != 6)
                            {
                                deletechu(SceneSet.mj.preActor);
                            }
                            getOtherSideSprite(1).enabled = true;
                        }
                        getOtherSideSprite(1).spriteName = "T" + SceneSet.mj.cardId;
                        Debuger.Log("topHu");
                        break;
                    case 10:
                        getOtherSideSprite(1).enabled = false;
                        topPeng();
                        WindowShows.Tpeng.enabled = true;
                        WindowShows.Tpeng.spriteName = "peng2";
                        WindowShows.Tpeng.MakePixelPerfect();
                        if (SceneSet.player3.roleId % 2 == 1)
                        {
                            GameObject.Find("Mmg2").GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wmg2").GetComponent<AudioSource>().Play();

                        }
                        break;
                }
                    // Same fangxiang rule, placed at the top seat's position with no rotation.
                    if (SceneSet.mj.nextActions.Count >= 2 || SceneSet.mj.action == 7 || SceneSet.mj.action == 8 || SceneSet.mj.action == 9)
                    {
                        WindowShows.fangxiang.SetActive(false);
                        times = 16;
                    } else
                    {
                        WindowShows.fangxiang.SetActive(true);
                        WindowShows.fangxiang.transform.localPosition = new Vector3(0, 90, 0);
                        WindowShows.fangxiang.transform.eulerAngles = new Vector3(0, 0, 0);
                        times = 16;
                    }
                    // Same isChicken handling, with the tchongji badge and player3's roleId for
                    // value 1.
                    if (SceneSet.mj.isChicken == 1)
                    {
                        WindowShows.cfji.enabled = true;
                        iscfj = true;
                        if (SceneSet.player3.roleId % 2 == 1)
                        {
                            GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();
                        }
                        WindowShows.tchongji.enabled = true;
                        WindowShows.tchongji.spriteName = "chong";
                    } else if (SceneSet.mj.isChicken == 2)
                    {
                        if (SceneSet.mj.preActor == 1)
                        {
                            WindowShows.pchongji.enabled = true;
                            WindowShows.pchongji.spriteName = "ze";
                        } else if (SceneSet.mj.preActor == 2)
                        {
                            WindowShows.rchongji.enabled = true;
                            WindowShows.rchongji.spriteName = "ze";
                        } else if (SceneSet.mj.preActor == 3)
                        {
                            WindowShows.tchongji.enabled = true;
                            WindowShows.tchongji.spriteName = "ze";
                        } else if (SceneSet.mj.preActor == 4)
                        {
                            WindowShows.lchongji.enabled = true;
                            WindowShows.lchongji.spriteName = "ze";
                        }
                    } else if (SceneSet.mj.isChicken == 3)
                    {
                        WindowShows.cfji.enabled = true;
                        iscfj = true;
                        if (SceneSet.mj.preActor == 1)
                        {
                            if (SceneSet.player1.roleId % 2 == 1)
                            {
                                GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                            } else
                            {
                                GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();

                            }
                            WindowShows.pchongji.enabled = true;
                            WindowShows.pchongji.spriteName = "chong";
                        } else if (SceneSet.mj.preActor == 2)
                        {
                            if (SceneSet.player2.roleId % 2 == 1)
                            {
                                GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                            } else
                            {
                                GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();

                            }
                            WindowShows.rchongji.enabled = true;
                            WindowShows.rchongji.spriteName = "chong";
                        } else if (SceneSet.mj.preActor == 3)
                        {
                            if (SceneSet.player3.roleId % 2 == 1)
                            {
                                GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                            } else
                            {
                                GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();

                            }
                            WindowShows.tchongji.enabled = true;
                            WindowShows.tchongji.spriteName = "chong";
                        } else if (SceneSet.mj.preActor == 4)
                        {
                            if (SceneSet.player4.roleId % 2 == 1)
                            {
                                GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                            } else
                            {
                                GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();

                            }
                            WindowShows.lchongji.enabled = true;
                            WindowShows.lchongji.spriteName = "chong";
                        }
                    }
                    break;
                // Left seat, actor 4: left slots, Lcouch discards and melds named AengL plus
                // cardId.
                case 4:
                    switch (SceneSet.mj.action)
                {
                    case 1:
                        getLeftSprite(1).enabled = true;


                        WindowShows.painumber.text = SceneSet.mj.cardNum.ToString();
                        break;
                    case 2:
                        if (SceneSet.mj.isChicken == 0)
                        {

                            if (SceneSet.player4.roleId % 2 == 1)
                            {
                                if (SceneSet.mj.cardId == 11)
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 12)
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 31)
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId + "_" + randomint(3)).GetComponent<AudioSource>().Play();
                                } else
                                {
                                    GameObject.Find("M" + SceneSet.mj.cardId).GetComponent<AudioSource>().Play();
                                }
                            } else
                            {

                                if (SceneSet.mj.cardId == 11)
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 12)
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId + "_" + randomint(2)).GetComponent<AudioSource>().Play();
                                } else if (SceneSet.mj.cardId == 31)
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId + "_" + randomint(3)).GetComponent<AudioSource>().Play();
                                } else
                                {
                                    GameObject.Find("W" + SceneSet.mj.cardId).GetComponent<AudioSource>().Play();
                                }

                            }
                        }
                        WindowShows.Tchu.enabled = false;
                        WindowShows.Tchubg.SetActive(false);
                        WindowShows.Rchu.enabled = false;
                        WindowShows.Rchubg.SetActive(false);
                        WindowShows.Pchu.enabled = false;
                        WindowShows.Pchubg.SetActive(false);
                        leftChu();

                        break;
                    case 3:
                        WindowShows.pengMJ.SetActive(true);
                        resetSa(WindowShows.pengMJ);
                        leftPeng();
                        // Looks up the meld by the AengL name leftPeng gives it and hides its
                        // fourth sprite.
                        GameObject.Find("AengL" + SceneSet.mj.cardId).GetComponentsInChildren<UISprite>() [3].enabled = false;
                        WindowShows.Lpeng.enabled = true;
                        WindowShows.Lpeng.spriteName = "peng3";
                        WindowShows.Lpeng.MakePixelPerfect();
                        if (SceneSet.player4.roleId % 2 == 1)
                        {
                            GameObject.Find("Mpeng" + randomint(4)).GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wpeng" + randomint(4)).GetComponent<AudioSource>().Play();
                        }
                        break;
                    case 4:
                        WindowShows.gangMJ.SetActive(true);
                        resetSa(WindowShows.gangMJ);
                        leftPeng();
                        WindowShows.Lpeng.enabled = true;
                        WindowShows.Lpeng.spriteName = "peng4";
                        WindowShows.Lpeng.MakePixelPerfect();
                        if (SceneSet.player4.roleId % 2 == 1)
                        {
                            GameObject.Find("Mmg" + randomint(3)).GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wmg" + randomint(3)).GetComponent<AudioSource>().Play();

                        }
                        break;
                    case 5:
                        WindowShows.mendMJ.SetActive(true);
                        resetSa(WindowShows.mendMJ);
                        getLeftSprite(1).enabled = false;
                        leftPeng();
                        UISprite butou5 = GameObject.Find("AengL" + SceneSet.mj.cardId).GetComponentsInChildren<UISprite>() [3];
                        butou5.spriteName = "ltG";
                        butou5.transform.localScale = new Vector3(36, 28, 1);
                        WindowShows.Lpeng.enabled = true;
                        WindowShows.Lpeng.spriteName = "peng5";
                        WindowShows.Lpeng.MakePixelPerfect();
                        if (SceneSet.player4.roleId % 2 == 1)
                        {
                            GameObject.Find("Mag" + randomint(2)).GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wag" + randomint(2)).GetComponent<AudioSource>().Play();
                        }
                        break;
                    case 6:
                        WindowShows.padMJ.SetActive(true);
                        resetSa(WindowShows.padMJ);
                        getLeftSprite(1).enabled = false;
                        GameObject.Find("AengL" + SceneSet.mj.cardId).GetComponentsInChildren<UISprite>() [3].enabled = true;
                        WindowShows.Lpeng.enabled = true;
                        WindowShows.Lpeng.spriteName = "peng6";
                        WindowShows.Lpeng.MakePixelPerfect();
                        if (SceneSet.player4.roleId % 2 == 1)
                        {
                            GameObject.Find("Mzwg" + randomint(2)).GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wzwg" + randomint(2)).GetComponent<AudioSource>().Play();
                        }
                        break;
                case 7:
					
					    if (SceneSet.player4.roleId % 2 == 1)
                        {
							GameObject.Find("Mbaoting").GetComponent<AudioSource>().Play();
                        } else
                        {
							GameObject.Find("Wbaoting").GetComponent<AudioSource>().Play();
                        }
						WindowShows.leftbaoting.SetActive(true);
						
                        break;
                    case 9:
                        // Action 9 for the left seat works as for the right seat, with slot 1
                        // moved to y 2 and z -1.
                        if (getLeftSprite(1).enabled == false)
                        {
                            if (SceneSet.mj.preAction != 6)
                            {
                                deletechu(SceneSet.mj.preActor);
                            }
                            getLeftSprite(1).enabled = true;
                        }
                        getLeftSprite(1).spriteName = "L" + SceneSet.mj.cardId;
                        getLeftSprite(1).MakePixelPerfect();

                        getLeftSprite(1).transform.localPosition = new Vector3(getLeftSprite(1).transform.localPosition.x, 2, -1);

                        Debuger.Log("leftHu");
                        break;
                    case 10:
                        getLeftSprite(1).enabled = false;
                        leftPeng();
                        WindowShows.Lpeng.enabled = true;
                        WindowShows.Lpeng.spriteName = "peng2";
                        WindowShows.Lpeng.MakePixelPerfect();
                        if (SceneSet.player4.roleId % 2 == 1)
                        {
                            GameObject.Find("Mmg2").GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wmg2").GetComponent<AudioSource>().Play();

                        }
                        break;
                    }

                    // Same fangxiang rule, placed at the left seat's position and rotated 90
                    // degrees.
                    if (SceneSet.mj.nextActions.Count >= 2 || SceneSet.mj.action == 7 || SceneSet.mj.action == 8 || SceneSet.mj.action == 9)
                    {
                        WindowShows.fangxiang.SetActive(false);
                        times = 16;
                    } else
                    {
                        WindowShows.fangxiang.SetActive(true);
                        WindowShows.fangxiang.transform.localPosition = new Vector3(-100, 50, 0);
                        WindowShows.fangxiang.transform.eulerAngles = new Vector3(0, 0, 90);
                        times = 16;
                    }
                    // Same isChicken handling, with the lchongji badge and player4's roleId for
                    // value 1.
                    if (SceneSet.mj.isChicken == 1)
                    {
                        WindowShows.cfji.enabled = true;
                        iscfj = true;
                        if (SceneSet.player4.roleId % 2 == 1)
                        {
                            GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                        } else
                        {
                            GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();
                        }
                        WindowShows.lchongji.enabled = true;
                        WindowShows.lchongji.spriteName = "chong";
                    } else if (SceneSet.mj.isChicken == 2)
                    {
                        if (SceneSet.mj.preActor == 1)
                        {
                            WindowShows.pchongji.enabled = true;
                            WindowShows.pchongji.spriteName = "ze";
                        } else if (SceneSet.mj.preActor == 2)
                        {
                            WindowShows.rchongji.enabled = true;
                            WindowShows.rchongji.spriteName = "ze";
                        } else if (SceneSet.mj.preActor == 3)
                        {
                            WindowShows.tchongji.enabled = true;
                            WindowShows.tchongji.spriteName = "ze";
                        } else if (SceneSet.mj.preActor == 4)
                        {
                            WindowShows.lchongji.enabled = true;
                            WindowShows.lchongji.spriteName = "ze";
                        }
                    } else if (SceneSet.mj.isChicken == 3)
                    {
                        WindowShows.cfji.enabled = true;
                        iscfj = true;
                        if (SceneSet.mj.preActor == 1)
                        {
                            if (SceneSet.player1.roleId % 2 == 1)
                            {
                                GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                            } else
                            {
                                GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();

                            }
                            WindowShows.pchongji.enabled = true;
                            WindowShows.pchongji.spriteName = "chong";
                        } else if (SceneSet.mj.preActor == 2)
                        {
                            if (SceneSet.player2.roleId % 2 == 1)
                            {
                                GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                            } else
                            {
                                GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();

                            }
                            WindowShows.rchongji.enabled = true;
                            WindowShows.rchongji.spriteName = "chong";
                        } else if (SceneSet.mj.preActor == 3)
                        {
                            if (SceneSet.player3.roleId % 2 == 1)
                            {
                                GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                            } else
                            {
                                GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();

                            }
                            WindowShows.tchongji.enabled = true;
                            WindowShows.tchongji.spriteName = "chong";
                        } else if (SceneSet.mj.preActor == 4)
                        {
                            if (SceneSet.player4.roleId % 2 == 1)
                            {
                                GameObject.Find("Myaoji").GetComponent<AudioSource>().Play();
                            } else
                            {
                                GameObject.Find("Wyaoji").GetComponent<AudioSource>().Play();

                            }
                            WindowShows.lchongji.enabled = true;
                            WindowShows.lchongji.spriteName = "chong";
                        }
                    }
                    break;
            }
            // Reads seat 1's offers in order. Any code from 2 to 98 raises isZdTuog so the auto
            // routines may answer; 5 clears ischu and 2 sets it, and the later entry wins. Offers
            // [2, 5] leave ischu false, while [5, 2] leave it true. A list holding only codes
            // outside that range leaves both flags as they were.
            if (SceneSet.mj.nextActor == 1)
            {
                for (int i = 0; i < SceneSet.mj.nextActions.Count; i++)
                {

                    if ((int)SceneSet.mj.nextActions [i] > 1 && (int)SceneSet.mj.nextActions [i] < 99)
                    {
                        isZdTuog = true;
                    }
                    if ((int)SceneSet.mj.nextActions [i] == 5)
                    {
                        CardClick.ischu = false;
                    }
                    if ((int)SceneSet.mj.nextActions [i] == 2)
                    {
                        CardClick.ischu = true;
                    }
                }

            }



        }

        /// <summary>
        /// Plays the cfji animation by hand while iscfj is set. Each frame it shows sprite
        /// cfjicount and, while that is 12 or less, moves left by 12 units scaled by Screen.width /
        /// 759, so at width 1518 each step is 24 units. cfjicount rises on every sixth frame. After
        /// 17, the sprite component is destroyed and iscfj cleared.
        /// </summary>
        void ChongFj()
        {
            if (iscfj)
            {
                if (WindowShows.cfji.enabled == true)
                {
                    WindowShows.cfji.spriteName = cfjicount.ToString();
                    WindowShows.cfji.MakePixelPerfect();
                    if (cfjicount <= 12)
                    {
                        WindowShows.cfji.transform.Translate(-12 * (Screen.width / 759f), 0, 0);
                    }
                    if (Time.frameCount % 6 == 0)
                    {
                        cfjicount++;
                    }
                    if (cfjicount > 17)
                    {
                        Destroy(WindowShows.cfji);
                        iscfj = false;
                    }
                }
            }
        }





        /// <summary>
        /// Places a right-seat discard: it shows the highlight with the P face and removes a stand
        /// slot if slot 1 is hidden. It then instantiates a new discard in the rightcouch grid and
        /// hides slot 1.
        /// </summary>
        private void rightChu()
        {
            WindowShows.Rchubg.SetActive(true);
            WindowShows.Rchu.enabled = true;
            WindowShows.Rchu.spriteName = "P" + SceneSet.mj.cardId;


            if (getRightSprite(1).enabled == false)
            {
                // With slot 1 hidden, the played card comes out of the hand, so slot 14 - Rpeng is
                // destroyed and Rpeng advances. With Rpeng at 2, the slot removed is 12.
                Destroy(getRightSprite(14 - Rpeng).transform.gameObject);
                Rpeng++;
            }
            // Rcount rises before naming, so names run Rcouch1, Rcouch2 and so on. deletechu
            // relies on the newest one carrying the current count.
            Rcount++;
            // Resources.Load needs the Sc0005/Rcouch prefab under a Resources folder. A missing
            // prefab gives null, and Instantiate throws on it.
            GameObject obj = (GameObject)Instantiate(Resources.Load("Sc0005/Rcouch"));
			obj.name="Rcouch"+ Rcount;
            obj.transform.parent = GameObject.Find("rightcouch").transform;
			// Finds the instance just created by its new name. This relies on no other active
			// object sharing that name.
			GameObject discard = GameObject.Find(obj.name);
            discard.transform.localPosition = new Vector3(0,0,0);
			discard.transform.localScale = new Vector3(37,29,1);
            UISprite  sp = discard.GetComponent<UISprite> ();
            // Right discards get falling depths, 30 - Rcount, so the fifth has depth 25 and NGUI
            // draws it under the fourth. Left and top discards use rising depths instead.
            sp.depth = 30 - Rcount;
            sp.spriteName = "R" + SceneSet.mj.cardId;
		 // Asks both the discard grid and the seat's table to lay out again on their next update.
		 GameObject.Find("rightcouch").GetComponent<UIGrid>().repositionNow = true;
            GameObject.Find("Majiang/right").GetComponent<UITable>().repositionNow = true;
			getRightSprite(1).enabled = false;
        }

        /// <summary>
        /// Left-seat version of rightChu. Its discards take depth Lcount, so each new one is drawn
        /// above the previous one.
        /// </summary>
        private void leftChu()
        {
            WindowShows.Lchubg.SetActive(true);
            WindowShows.Lchu.enabled = true;
            WindowShows.Lchu.spriteName = "P" + SceneSet.mj.cardId;
            if (getLeftSprite(1).enabled == false)
            {
                Destroy(getLeftSprite(14 - Lpeng).transform.gameObject);
                Lpeng++;
            }
            Lcount++;
            GameObject obj = (GameObject)Instantiate(Resources.Load("Sc0005/Lcouch"));
            obj.name = "Lcouch" + Lcount;
            obj.transform.parent = GameObject.Find("leftcouch").transform;
            GameObject discard = GameObject.Find(obj.name);
            discard.transform.localPosition = new Vector3(0, 0, 0);
            discard.transform.localScale = new Vector3(37, 29, 1);
            UISprite sp = discard.GetComponent<UISprite>();
            sp.depth = Lcount;
            sp.spriteName = "L" + SceneSet.mj.cardId;
		 	GameObject.Find("leftcouch").GetComponent<UIGrid>().repositionNow = true;
            GameObject.Find("Majiang/left").GetComponent<UITable>().repositionNow = true;
			getLeftSprite(1).enabled = false;
        }

        /// <summary>
        /// Top-seat version of rightChu, with depth Tcount and the 34 by 48 scale.
        /// </summary>
        private void topChu()
        {
            WindowShows.Tchubg.SetActive(true);
            WindowShows.Tchu.enabled = true;
            WindowShows.Tchu.spriteName = "P" + SceneSet.mj.cardId;
            if (getOtherSideSprite(1).enabled == false)
            {
                Destroy(getOtherSideSprite(14 - Tpeng).transform.gameObject);
                Tpeng++;
            }
            Tcount++;
            GameObject obj = (GameObject)Instantiate(Resources.Load("Sc0005/Tcouch"));
            obj.name = "Tcouch" + Tcount;
            obj.transform.parent = GameObject.Find("topcouch").transform;
          
			GameObject discard = GameObject.Find(obj.name);
            discard.transform.localPosition = new Vector3(0, 0, 0);
            discard.transform.localScale = new Vector3(34, 48,1);
            UISprite sp = discard.GetComponent<UISprite>();
            sp.depth = Tcount;
            sp.spriteName = "T" + SceneSet.mj.cardId;
		 	GameObject.Find("topcouch").GetComponent<UIGrid>().repositionNow = true;
            GameObject.Find("Majiang/top").GetComponent<UITable>().repositionNow = true;
			getOtherSideSprite(1).enabled = false;
        }

        /// <summary>
        /// Places seat 1's discard and redraws the hand. It does not remove the card from stand;
        /// the slots are redrawn from whatever stand holds when it runs.
        /// </summary>
        private void playerChu()
        {
            WindowShows.Pchubg.SetActive(true);
            WindowShows.Pchu.enabled = true;
            WindowShows.Pchu.spriteName = "P" + SceneSet.mj.cardId;
            // With playerMoCard hidden, a card from the hand is played, so slot 14 - Ppeng is
            // destroyed as a whole slot object through its parent, and Ppeng advances.
            if (WindowShows.playerMoCard.activeSelf == false)
            {
                Destroy(getSelftSprite(14 - Ppeng).transform.parent.gameObject);
                Ppeng++;
            }
            Pcount++;
            GameObject obj = (GameObject)Instantiate(Resources.Load("Sc0005/Pcouch"));
            obj.name = "Pcouch" + Pcount;
            obj.transform.parent = GameObject.Find("playercouch").transform;
            GameObject discard = GameObject.Find(obj.name);
            discard.transform.localPosition = new Vector3(0, 0, 0);
            discard.transform.localScale = new Vector3(34, 48, 1);
            // The own discard prefab keeps its sprite on a child, hence GetComponentInChildren. It
            // uses the T face set, like top discards.
            UISprite sp = discard.GetComponentInChildren<UISprite>();
            sp.depth = 30 - Pcount;
            sp.spriteName = "T" + SceneSet.mj.cardId;
		 	GameObject.Find("playercouch").GetComponent<UIGrid>().repositionNow = true;

            // The first pass redraws from the unsorted list; the second pass, after Sort, sets the
            // final faces. After [11, 25, 13] is sorted to [11, 13, 25], slot 2 shows 25, slot 3
            // shows 13 and slot 4 shows 11.
            for (int i = stand.Count - 1; i >= 0; i--)
            {
                UISprite ss = getSelftSprite(stand.Count - i + 1);
                ss.spriteName = "P" + stand[i].ToString();
                ss.transform.parent.gameObject.transform.localPosition = new Vector3(ss.transform.parent.gameObject.transform.localPosition.x, 0, 0);
            }

            // playerMoCard is lowered and hidden. Its card was appended to stand by action 1, so
            // the redraw below shows it in a slot.
            if (WindowShows.playerMoCard.activeSelf)
            {
                WindowShows.playerMoCard.transform.localPosition = new Vector3(WindowShows.playerMoCard.transform.localPosition.x, 0, 0);
                WindowShows.playerMoCard.SetActive(false);
            }
            // ArrayList.Sort compares the boxed ints with the default comparer, so ids end up in
            // ascending numeric order.
            stand.Sort();
            for (int i = stand.Count - 1; i >= 0; i--)
            {

                UISprite ss = getSelftSprite(stand.Count - i + 1);
                ss.spriteName = "P" + stand[i].ToString();
			Debuger.Log(ss.spriteName);
                ss.transform.parent.gameObject.transform.localPosition = new Vector3(ss.transform.parent.gameObject.transform.localPosition.x, 0, 0);


            }
			
			GameObject.Find("Majiang/player").GetComponent<UITable>().repositionNow = true;
			
        }

        /// <summary>
        /// Removes two stand slots for action 3 and three for 4, 5 and 10, then adds a meld object.
        /// Actions 3 and 4 also remove the claimed discard, while 5 and 10 do not, since they take
        /// no discard.
        /// </summary>
        private void leftPeng()
        {
            // countL counts left melds and drives the container shift at the end of this method.
            countL++;
            switch (SceneSet.mj.action)
            {
                case 3:
                    Destroy(getLeftSprite(14 - Lpeng).transform.gameObject);
                Lpeng++;
                Destroy(getLeftSprite(14 - Lpeng).transform.gameObject);
                Lpeng++;
                deletechu(SceneSet.mj.preActor);
                break;
                case 4:
                    Destroy(getLeftSprite(14 - Lpeng).transform.gameObject);
                Lpeng++;
                Destroy(getLeftSprite(14 - Lpeng).transform.gameObject);
                Lpeng++;
                Destroy(getLeftSprite(14 - Lpeng).transform.gameObject);
                Lpeng++;
                deletechu(SceneSet.mj.preActor);
                break;
                case 5:
                case 10:
                    Destroy(getLeftSprite(14 - Lpeng).transform.gameObject);
                Lpeng++;
                Destroy(getLeftSprite(14 - Lpeng).transform.gameObject);
                Lpeng++;
                Destroy(getLeftSprite(14 - Lpeng).transform.gameObject);
                Lpeng++;
                break;
            }
            // The meld is named AengL plus cardId. PlayerStart looks it up by the same name to
            // change its fourth sprite.
            GameObject obj = (GameObject)Instantiate(Resources.Load("Sc0005/AengL"));
            obj.name = "AengL" + SceneSet.mj.cardId;
            obj.transform.parent = GameObject.Find("Majiang/left").transform;
            GameObject meld = GameObject.Find(obj.name);
            meld.transform.localPosition = new Vector3(0, 0, 0);
            meld.transform.localScale = new Vector3(1, 1, 1);
            // All four sprites get the L face. The first three get depths -cardId - i, so for card
            // 21 they are -21, -22 and -23, each drawn under the one before. The fourth keeps the
            // prefab's depth.
            for (int i = 0; i < 4; i++)
            {

                UISprite ss = meld.GetComponentsInChildren<UISprite>() [i];
                ss.spriteName = "L" + SceneSet.mj.cardId;
                if (i < 3)
                {
                    ss.depth = -SceneSet.mj.cardId - i;
                }
                ss.MakePixelPerfect();
            }
            GameObject.Find("Majiang/left").GetComponent<UITable>().repositionNow = true;
            // Moves the left table up 14 units per meld: after the second meld, countL is 2 and y
            // is 193.
            GameObject.Find("Majiang/left").transform.localPosition = new Vector3(-330, 165 + countL * 14, 0);
        }

        /// <summary>
        /// Right-seat counterpart of leftPeng, with the same slot removal per action counted
        /// through Rpeng. It neither counts melds nor moves its container.
        /// </summary>
        private void rightPeng()
        {
            switch (SceneSet.mj.action)
            {
                case 3:
                    Destroy(getRightSprite(14 - Rpeng).transform.gameObject);
                Rpeng++;
                Destroy(getRightSprite(14 - Rpeng).transform.gameObject);
                Rpeng++;
                deletechu(SceneSet.mj.preActor);
                break;
                case 4:
                    Destroy(getRightSprite(14 - Rpeng).transform.gameObject);
                Rpeng++;
                Destroy(getRightSprite(14 - Rpeng).transform.gameObject);
                Rpeng++;
                Destroy(getRightSprite(14 - Rpeng).transform.gameObject);
                Rpeng++;
                deletechu(SceneSet.mj.preActor);
                break;
                case 5:
                case 10:
                    Destroy(getRightSprite(14 - Rpeng).transform.gameObject);
                Rpeng++;
                Destroy(getRightSprite(14 - Rpeng).transform.gameObject);
                Rpeng++;
                Destroy(getRightSprite(14 - Rpeng).transform.gameObject);
                Rpeng++;
                break;
            }
            // Named pengR plus cardId so PlayerStart can find it for actions 3, 5 and 6.
            GameObject obj = (GameObject)Instantiate(Resources.Load("Sc0005/pengR"));
            obj.name = "pengR" + SceneSet.mj.cardId;
            obj.transform.parent = GameObject.Find("Majiang/right").transform;
            GameObject meld = GameObject.Find(obj.name);
            meld.transform.localPosition = new Vector3(0, 0, 0);
            meld.transform.localScale = new Vector3(1, 1, 1);
            for (int i = 0; i < 4; i++)
            {
                UISprite ss = meld.GetComponentsInChildren<UISprite>() [i];
                ss.spriteName = "R" + SceneSet.mj.cardId;
                if (i < 3)
                {
                    ss.depth = -SceneSet.mj.cardId - i;
                }
                ss.MakePixelPerfect();
            }
            GameObject.Find("Majiang/right").GetComponent<UITable>().repositionNow = true;
        }

        /// <summary>
        /// Top-seat counterpart. The meld name uses 50 minus cardId, so card 35 becomes Tpeng15,
        /// and neither depths nor pixel sizes are adjusted.
        /// </summary>
        private void topPeng()
        {
            switch (SceneSet.mj.action)
            {
                case 3:
                    Destroy(getOtherSideSprite(14 - Tpeng).transform.gameObject);
                Tpeng++;
                Destroy(getOtherSideSprite(14 - Tpeng).transform.gameObject);
                Tpeng++;
                deletechu(SceneSet.mj.preActor);
                break;
                case 4:
                    Destroy(getOtherSideSprite(14 - Tpeng).transform.gameObject);
                Tpeng++;
                Destroy(getOtherSideSprite(14 - Tpeng).transform.gameObject);
                Tpeng++;
                Destroy(getOtherSideSprite(14 - Tpeng).transform.gameObject);
                Tpeng++;
                deletechu(SceneSet.mj.preActor);
                break;
                case 5:
                case 10:
                    Destroy(getOtherSideSprite(14 - Tpeng).transform.gameObject);
                Tpeng++;
                Destroy(getOtherSideSprite(14 - Tpeng).transform.gameObject);
                Tpeng++;
                Destroy(getOtherSideSprite(14 - Tpeng).transform.gameObject);
                Tpeng++;
                break;
            }
            GameObject obj = (GameObject)Instantiate(Resources.Load("Sc0005/Tpeng"));
            obj.name = "Tpeng" + (50 - SceneSet.mj.cardId);
            Debuger.Log(-SceneSet.mj.cardId);
            obj.transform.parent = GameObject.Find("Majiang/top").transform;
            GameObject meld = GameObject.Find(obj.name);
            meld.transform.localPosition = new Vector3(0, 0, 0);
            meld.transform.localScale = new Vector3(1, 1, 1);
            for (int i = 0; i < 4; i++)
            {

                UISprite ss = meld.GetComponentsInChildren<UISprite>() [i];
                ss.spriteName = "T" + SceneSet.mj.cardId;

            }
            GameObject.Find("Majiang/top").GetComponent<UITable>().repositionNow = true;
        }

        /// <summary>
        /// Seat-1 counterpart: stand and its slots are handled by PP, with PP(2) for action 3,
        /// PP(3) for 4, and PP(4) for 5 and 10. Only actions 3 and 4 remove the newest discard of
        /// preActor.
        /// </summary>
        private void playerPeng()
        {
            switch (SceneSet.mj.action)
            {
                case 3:
                    PP(2);
                deletechu(SceneSet.mj.preActor);
                break;
                case 4:
                    PP(3);
                deletechu(SceneSet.mj.preActor);
                break;
                case 5:
                    PP(4);
                break;
                case 10:
                    PP(4);
                    break;
            }
            // The meld takes the Pe face set and is named pengP plus cardId for the later lookups
            // in PlayerStart.
            GameObject obj = (GameObject)Instantiate(Resources.Load("Sc0005/pengP"));
            obj.name = "pengP" + SceneSet.mj.cardId;
            obj.transform.parent = GameObject.Find("Majiang/player").transform;
            GameObject meld = GameObject.Find(obj.name);
            meld.transform.localPosition = new Vector3(0, 0, 0);
            meld.transform.localScale = new Vector3(1, 1, 1);
            for (int i = 0; i < 4; i++)
            {

                UISprite ss = meld.GetComponentsInChildren<UISprite>() [i];
                ss.spriteName = "Pe" + SceneSet.mj.cardId;
                ss.MakePixelPerfect();
            }
            GameObject.Find("Majiang/player").GetComponent<UITable>().repositionNow = true;
        }

        /// <summary>
        /// Removes up to limit copies of the claimed card from the own hand list. For each removed
        /// copy, while fewer than three have been counted, it also destroys one stand slot from the
        /// high end. So PP(4) drops four cards but at most three slots.
        /// </summary>
        private void PP(int limit)
        {

            int matched = 0;
            // Worked case: stand [12, 21, 21, 21, 21, 33], cardId 21, limit 2. The first two 21s
            // are removed and two slots destroyed; the next two are counted but kept. That leaves
            // [12, 21, 21, 33], with matched ending at 4.
            for (int i = 0; i < stand.Count; i++)
            {

                if ((int)stand [i] == SceneSet.mj.cardId)
                {
                    if (matched < limit)
                    {
                        stand.RemoveAt(i);
                        // Stepping i back after RemoveAt rechecks the element that moved into
                        // position i, so adjacent copies are not passed over.
                        i--;
                        if (matched < 3)
                        {
                            Destroy(getSelftSprite(14 - Ppeng).transform.parent.gameObject);
                            Ppeng++;
                        }
                    }
                    matched++;
                }

            }
            stand.Sort();
            // Redraws slots 2 to Count+1 from the sorted list and lowers them to y 0. The slots
            // destroyed above were the highest ones, so the remaining slots still cover the
            // shorter hand.
            for (int i = stand.Count - 1; i >=0; i--)
            {

                UISprite ss = getSelftSprite(stand.Count - i + 1);
                ss.spriteName = "P" + stand[i].ToString();
                ss.transform.parent.gameObject.transform.localPosition = new Vector3(ss.transform.parent.gameObject.transform.localPosition.x, 0, 0);
            }
			CardClick.raisedCard=null;
            GameObject.Find("Majiang/player").GetComponent<UITable>().repositionNow = true;
        }

        /// <summary>
        /// Removes copies of cardId from stand for action 6 and redraws the hand. Unlike PP, it
        /// destroys no slot.
        /// </summary>
        private void pzp()
        {
            for (int i = 0; i < stand.Count; i++)
            {
                if ((int)stand [i] == SceneSet.mj.cardId)
                {
                    stand.RemoveAt(i);
                }

            }
            stand.Sort();
            for (int i = stand.Count - 1; i >=0; i--)
            {

                UISprite ss = getSelftSprite(stand.Count - i + 1);
                ss.spriteName = "P" + stand[i].ToString();
                ss.transform.parent.gameObject.transform.localPosition = new Vector3(ss.transform.parent.gameObject.transform.localPosition.x, 0, 0);
            }
			CardClick.raisedCard=null;
            GameObject.Find("Majiang/player").GetComponent<UITable>().repositionNow = true;
        }
		
		/// <summary>
		/// UnityEngine.Random.Range with ints excludes the upper bound, so randomint(3) yields 1, 2
		/// or 3, matching clip names whose suffixes start at 1.
		/// </summary>
		private int randomint(int length){
			return UnityEngine.Random.Range(1, length+1);
		}


        /// <summary>
        /// Destroys the newest discard object of the given seat, rebuilding its name from that
        /// seat's counter; seat 2 with Rcount 4 destroys Rcouch4. The counter is not lowered, so
        /// later discard names stay unique. Seats outside 1 to 4 do nothing.
        /// </summary>
        void deletechu(int seat)
        {
            switch (seat)
            {
                case 1:
                    Destroy(GameObject.Find("Pcouch" + Pcount));
                    break;
                case 2:
                    Destroy(GameObject.Find("Rcouch" + Rcount));
                    break;
                case 3:
                    Destroy(GameObject.Find("Tcouch" + Tcount));
                    break;
                case 4:
                    Destroy(GameObject.Find("Lcouch" + Lcount));
                    break;
            }
        }

        /// <summary>
        /// Shows seat 1's choice buttons when it is next and there are at least two offers or the
        /// first is 9. Under baooting, offers 3 to 6 get no button, and qi appears only when 9 is
        /// also offered.
        /// </summary>
        void isPengg()
        {
            if (SceneSet.mj.nextActor == 1)
            {
                // With fewer than two offers, element 0 is read, so nextActions must not be empty
                // when nextActor is 1.
                if (SceneSet.mj.nextActions.Count >= 2 || (int)SceneSet.mj.nextActions [0] == 9)
                {
                    WindowShows.MovingWindow.SetActive(true);
                    for (int i = 0; i < SceneSet.mj.nextActions.Count; i++)
                    {
                        switch ((int)SceneSet.mj.nextActions [i])
                        {
                            case 3:
                                if (!baooting)
                                {
                                    WindowShows.peng.SetActive(true);
                                    if (PlayerPrefs.GetInt("sound") == 1)
                                    {
                                        WindowShows.peng.GetComponent<UIButtonSound>().enabled = false;
                                    } else
                                    {
                                        WindowShows.peng.GetComponent<UIButtonSound>().enabled = true;
                                        WindowShows.peng.GetComponent<UIButtonSound>().volume = PlayerPrefs.GetFloat("soundValue");
                                    }
                                }
                                break;
                            case 4:
                                if (!baooting)
                                {
                                    WindowShows.gangm.SetActive(true);
                                    if (PlayerPrefs.GetInt("sound") == 1)
                                    {
                                        WindowShows.gangm.GetComponent<UIButtonSound>().enabled = false;
                                    } else
                                    {
                                        WindowShows.gangm.GetComponent<UIButtonSound>().enabled = true;
                                        WindowShows.gangm.GetComponent<UIButtonSound>().volume = PlayerPrefs.GetFloat("soundValue");
                                    }
                                }
                                break;
                            case 5:
                                if (!baooting)
                                {
                                    WindowShows.ganga.SetActive(true);
                                    if (PlayerPrefs.GetInt("sound") == 1)
                                    {
                                        WindowShows.ganga.GetComponent<UIButtonSound>().enabled = false;
                                    } else
                                    {
                                        WindowShows.ganga.GetComponent<UIButtonSound>().enabled = true;
                                        WindowShows.ganga.GetComponent<UIButtonSound>().volume = PlayerPrefs.GetFloat("soundValue");
                                    }
                                }
                                break;
                            case 6:
                                if (!baooting)
                                {
                                    WindowShows.gangz.SetActive(true);
                                    if (PlayerPrefs.GetInt("sound") == 1)
                                    {
                                        WindowShows.gangz.GetComponent<UIButtonSound>().enabled = false;
                                    } else
                                    {
                                        WindowShows.gangz.GetComponent<UIButtonSound>().enabled = true;
                                        WindowShows.gangz.GetComponent<UIButtonSound>().volume = PlayerPrefs.GetFloat("soundValue");
                                    }
                                }
                                break;
                            case 7:
                                WindowShows.ting.SetActive(true);
                                if (PlayerPrefs.GetInt("sound") == 1)
                                {
                                    WindowShows.ting.GetComponent<UIButtonSound>().enabled = false;
                                } else
                                {
                                    WindowShows.ting.GetComponent<UIButtonSound>().enabled = true;
                                    WindowShows.ting.GetComponent<UIButtonSound>().volume = PlayerPrefs.GetFloat("soundValue");
                                }
                                break;
                            case 8:
                                // Under baooting, qi is shown only when 9 is also in the list;
                                // otherwise offer 8 shows it directly.
                                if (baooting)
                                {
                                    for (int j = 0; j < SceneSet.mj.nextActions.Count; j++)
                                    {
                                        if ((int)SceneSet.mj.nextActions [j] == 9)
                                        {
                                            WindowShows.qi.SetActive(true);
                                            if (PlayerPrefs.GetInt("sound") == 1)
                                            {
                                                WindowShows.qi.GetComponent<UIButtonSound>().enabled = false;
                                            } else
                                            {
                                                WindowShows.qi.GetComponent<UIButtonSound>().enabled = true;
                                                WindowShows.qi.GetComponent<UIButtonSound>().volume = PlayerPrefs.GetFloat("soundValue");
                                            }
                                        }
                                    }
                                } else
                                {
                                    WindowShows.qi.SetActive(true);
                                    if (PlayerPrefs.GetInt("sound") == 1)
                                    {
                                        WindowShows.qi.GetComponent<UIButtonSound>().enabled = false;
                                    } else
                                    {
                                        WindowShows.qi.GetComponent<UIButtonSound>().enabled = true;
                                        WindowShows.qi.GetComponent<UIButtonSound>().volume = PlayerPrefs.GetFloat("soundValue");
                                    }
                                }
                                break;
                            case 9:
                                WindowShows.hu.SetActive(true);
                                if (PlayerPrefs.GetInt("sound") == 1)
                                {
                                    WindowShows.hu.GetComponent<UIButtonSound>().enabled = false;
                                } else
                                {
                                    WindowShows.hu.GetComponent<UIButtonSound>().enabled = true;
                                    WindowShows.hu.GetComponent<UIButtonSound>().volume = PlayerPrefs.GetFloat("soundValue");
                                }
                                break;
                            case 10:
                                WindowShows.jygang.SetActive(true);
                                if (PlayerPrefs.GetInt("sound") == 1)
                                {
                                    WindowShows.jygang.GetComponent<UIButtonSound>().enabled = false;
                                } else
                                {
                                    WindowShows.jygang.GetComponent<UIButtonSound>().enabled = true;
                                    WindowShows.jygang.GetComponent<UIButtonSound>().volume = PlayerPrefs.GetFloat("soundValue");
                                }
                                break;
                        }
                    }
                    if (baooting)
                    {
                        if (SceneSet.mj.nextActions.Count == 1 && (int)SceneSet.mj.nextActions [0] == 9)
                        {
                            WindowShows.MovingWindow.transform.localPosition = new Vector3(0, -60, -5);
                        } else
                        {
                            WindowShows.MovingWindow.transform.localPosition = new Vector3(-40, -60, -5);
                        }
                    } else
                    {
                        // Centers the row by shifting it left 40 units per extra offer, so three
                        // offers give x -80. Under baooting the row sits at 0 when 9 is the only
                        // offer and at -40 otherwise.
                        WindowShows.MovingWindow.transform.localPosition = new Vector3(-(SceneSet.mj.nextActions.Count - 1) * 40, -60, -5);
                    }
                    WindowShows.MovingWindow.GetComponent<UIGrid>().repositionNow = true;
                }
            }
        }

        /// <summary>
        /// Hides all eight choice buttons. Every handler below calls it after recording its choice.
        /// </summary>
        void colseButton()
        {
            WindowShows.peng.SetActive(false);
            WindowShows.gangm.SetActive(false);
            WindowShows.ganga.SetActive(false);
            WindowShows.gangz.SetActive(false);
            WindowShows.ting.SetActive(false);
            WindowShows.qi.SetActive(false);
            WindowShows.hu.SetActive(false);
            WindowShows.jygang.SetActive(false);
        }

        /// <summary>
        /// The button handlers only record the choice. actionLen is copied from lastactionLen,
        /// cardId from the current move, and action gets the handler's code: 3 here, and 4 to 9 in
        /// the handlers that follow. They send nothing themselves.
        /// </summary>
        void pengOnClick()
        {
            SceneSet.actionLen = SceneSet.lastactionLen;
            SceneSet.cardId = SceneSet.mj.cardId;
            SceneSet.action = 3;
            colseButton();
        }

        void gangmOnClick()
        {
            SceneSet.actionLen = SceneSet.lastactionLen;
            SceneSet.cardId = SceneSet.mj.cardId;
            SceneSet.action = 4;
            colseButton();
        }

        void gangaOnClick()
        {
            SceneSet.actionLen = SceneSet.lastactionLen;
            SceneSet.cardId = SceneSet.mj.cardId;
            SceneSet.action = 5;
            colseButton();
        }

        void gangzOnClick()
        {
            SceneSet.actionLen = SceneSet.lastactionLen;
            SceneSet.cardId = SceneSet.mj.cardId;
            SceneSet.action = 6;
            colseButton();
        }

        /// <summary>
        /// Besides recording action 7, raises baooting, which changes isPengg's buttons,
        /// TuoGuanTing's choice and Update's countdown check until Start runs again.
        /// </summary>
        void tingOnClick()
        {
            baooting = true;
            WindowShows.Baoting.SetActive(true);
            SceneSet.actionLen = SceneSet.lastactionLen;
            SceneSet.cardId = SceneSet.mj.cardId;
            SceneSet.action = 7;
            colseButton();
        }

        /// <summary>
        /// Also called by zdTuoGuan and TuoGuanTing when no 9 is among the offers.
        /// </summary>
        void qiOnClick()
        {
            SceneSet.actionLen = SceneSet.lastactionLen;
            SceneSet.cardId = SceneSet.mj.cardId;
            SceneSet.action = 8;
            colseButton();
        }

        /// <summary>
        /// Also called by zdTuoGuan, by TuoGuanTing without baooting, and by Update when the
        /// countdown runs out under baooting.
        /// </summary>
        void huOnClick()
        {
            SceneSet.actionLen = SceneSet.lastactionLen;
            SceneSet.cardId = SceneSet.mj.cardId;
            SceneSet.action = 9;
            colseButton();
        }

        /// <summary>
        /// Finds the first run of four equal ids in stand and records it as cardId. A match needs
        /// equal ids to be adjacent, as they are after stand.Sort(); [11, 14, 14, 14, 14, 22] gives
        /// 14 at i 1. With no run, cardId keeps its previous value.
        /// </summary>
        void jygangOnClick()
        {
            for (int i = 0; i + 3 < stand.Count; i++)
            {
                // The break sits inside the nested ifs but still belongs to the for loop, so the
                // scan stops at the first match.
                if ((int)stand [i] == (int)stand [i + 1])
                    if ((int)stand [i + 1] == (int)stand [i + 2])
                        if ((int)stand [i + 2] == (int)stand [i + 3])
                        {
                            SceneSet.cardId = (int)stand [i];
                            break;
                        }
            }
            SceneSet.actionLen = SceneSet.lastactionLen;

            SceneSet.action = 10;
            colseButton();
        }

        /// <summary>
        /// Runs every frame while SceneSet.isend is set. The first such frame does the one-time
        /// cleanup. After that it keeps placing the dou panel's children, waits for the paoMJ
        /// animation and steps through the fanJi display by frame count. It finally fills the score
        /// rows when SceneSet.iszjck arrives, which clears isend and ends these calls.
        /// </summary>
        void GameOver()
        {
            if (SceneSet.isend)
            {
                if (isovers)
                {
                    isovers = false;
					// Audios runs before the setDou check because overType 4 activates paoMJ
					// there, and setDou is then put off until that animation ends.
					Audios();
                    WindowShows.leftbaoting.SetActive(false);
                    WindowShows.rightbaoting.SetActive(false);
                    WindowShows.topbaoting.SetActive(false);
                    WindowShows.playerbaoting.SetActive(false);
                    WindowShows.Pchu.enabled = false;
                    WindowShows.Tchu.enabled = false;
                    WindowShows.Lchu.enabled = false;
                    WindowShows.Rchu.enabled = false;
                    WindowShows.Pchubg.SetActive(false);
                    WindowShows.Rchubg.SetActive(false);
                    WindowShows.Tchubg.SetActive(false);
                    WindowShows.Lchubg.SetActive(false);
                    WindowShows.shenpai.SetActive(false);
                    WindowShows.Baoting.SetActive(false);
                    WindowShows.robot.SetActive(false);
                    WindowShows.bgbutton.SetActive(false);
					SceneSet.istg=false;
					SceneSet.isdaMj=false;
                    // Stops the one-second time() repeat, so the countdown freezes.
                    CancelInvoke("time");
                    WindowShows.jdouzi.SetActive(true);
                    if(WindowShows.paoMJ.activeSelf == false){
						setDou();
					}
                    // Tanpai reveals all four hands from omj's standCards lists.
                    Tanpai();

                }

                if (WindowShows.jdouzi.activeSelf)
                {
                    // Exact float comparison: the children are placed only on frames where the
                    // panel's tween has left y at exactly 85.
                    if (WindowShows.jdouzi.transform.localPosition.y == 85)
                    {
                        WindowShows.jdouzi.transform.GetChild(0).localPosition = new Vector3(-188.16f, -32.5f, 0);
                        WindowShows.jdouzi.transform.GetChild(3).localPosition = new Vector3(-14.1f, -139f, 0);
                        WindowShows.jdouzi.transform.GetChild(1).localPosition = new Vector3(172.8f, -30.6f, 0);
                        WindowShows.jdouzi.transform.GetChild(2).localPosition = new Vector3(0, 21, 0);
                    }

                }

                if (WindowShows.paoMJ.activeSelf == true)
                {
					
                    // When the paoMJ run ends, the object is hidden and setDou fills the dou
                    // values it was holding back.
                    if (WindowShows.paoMJ.GetComponent<UISpriteAnimation>().isPlaying == false)
                    {
                        WindowShows.paoMJ.SetActive(false);
				setDou();
                    }

                } else
                {
                    // With fanJi above 0, count drives a sequence. At 60 the fanji sprite shows
                    // fanJi; at 240 it shows chickenCard and the label turns to jipai. At 360 the
                    // panel closes, jipai opens and the music setting is applied. fanJi is then
                    // set to 0, so the over button shows from the next frame.
                    if (SceneSet.omj.fanJi > 0)
                    {
                        WindowShows.Panelfanji.SetActive(true);
                        WindowShows.Changyy.SetActive(false);
                        WindowShows.Biaoq.SetActive(false);
                        WindowShows.biaoqing.SetActive(false);
                        WindowShows.UserXinx.SetActive(false);
                        WindowShows.LiwuPanel.SetActive(false);
                        WindowShows.SetWindows.SetActive(false);
                        WindowShows.Yaoyu.SetActive(false);
						WindowShows.EscTooltip.SetActive(false);
						WindowShows.rechargeWindow.SetActive(false);
						WindowShows.renji.SetActive(false);
						WindowShows.diaoxian.SetActive(false);
                        if (count == 60)
                        {
                            WindowShows.fanji.spriteName = "Pe" + SceneSet.omj.fanJi;

                        }
                        if (count == 240)
                        {
                            WindowShows.fanji.spriteName = "Pe" + SceneSet.omj.chickenCard;
							WindowShows.fanjilab.spriteName="jipai";
                        }
						 if (count == 360)
                        {
                            WindowShows.Panelfanji.SetActive(false);
                            WindowShows.jipai.SetActive(true);
                            WindowShows.jipaiSprite.spriteName = "Pe" + SceneSet.omj.chickenCard;
                            // Music resumes at the stored musicValue volume unless the music
                            // setting is 1, in which case it stays paused.
                            if (PlayerPrefs.GetInt("music") == 1)
                            {
                                WindowShows.bgmusic.Pause();
                            } else
                            {
                                WindowShows.bgmusic.Play();
                                WindowShows.bgmusic.volume = PlayerPrefs.GetFloat("musicValue");
                            }
                           SceneSet.omj.fanJi = 0;
                        }

                    }else
                    {
                        // SoundButton is applied to the over button on every frame this branch
                        // runs.
                        WindowShows.overButton.SetActive(true);
                        SceneSet.SoundButton(WindowShows.overButton);
                    }

                    // frameCount % 1 is always 0, so count rises by one on each frame this branch
                    // runs, and the thresholds above are frame counts.
                    if (Time.frameCount % 1 == 0)
                    {
                        count++;
                    }
                    // Fills the four rows from endScore[0] to endScore[3], so endScore needs at
                    // least four entries. It then moves huangg over the column of the row whose
                    // playerId matches player1. Clearing isend and iszjck stops GameOver from the
                    // next frame.
                    if (SceneSet.iszjck)
                    {
                        Score("one", 0);
                        Score("two", 1);
                        Score("three", 2);
                        Score("four", 3);
                        for (int i = 0; i < SceneSet.omj.endScore.Count; i++)
                        {
				Lantatix.Model.EndMj	endmj = (Lantatix.Model.EndMj)SceneSet.omj.endScore[i];
                            if (endmj.playerId == SceneSet.player1.id)
                            {
                                switch (i)
                                {
                                    case 0:
                                        WindowShows.huangg.transform.localPosition = new Vector3(-200, 160, -4);
                                        break;
                                    case 1:
                                        WindowShows.huangg.transform.localPosition = new Vector3(15, 160, -4);
                                        break;
                                    case 2:
                                        WindowShows.huangg.transform.localPosition = new Vector3(176, 160, -4);
                                        break;
                                    case 3:
                                        WindowShows.huangg.transform.localPosition = new Vector3(365, 160, -4);
                                        break;

                                }
                            }
                        }

                        SceneSet.isend = false;
                        SceneSet.iszjck = false;
                    }
                }
            }
        }

        /// <summary>
        /// Reveals every hand at the end of the round. Each list is written into slots from slot 2
        /// upward, and those slots must still exist and be active. Each list must therefore fit the
        /// slots the melds left behind.
        /// </summary>
        void Tanpai()
        {

            for (int i = SceneSet.omj.standCards1.Count - 1; i >= 0; i--)
            {
                Debuger.Log((SceneSet.omj.standCards1.Count - i + 1) + "Player");
                // Own slots are filled last element first, as in the other redraws, and lose their
                // click handler, sound and scale effect. The face switches to the Pe set at width
                // 60.
                UISprite ss = getSelftSprite(SceneSet.omj.standCards1.Count - i + 1);
                ss.transform.parent.GetComponent<UIButtonSound>().enabled = false;
                ss.transform.parent.GetComponent<UIButtonScale>().enabled = false;
                Destroy(ss.transform.parent.GetComponent<CardClick>());
                ss.spriteName = "Pe" + SceneSet.omj.standCards1[i].ToString();
                ss.transform.localScale = new Vector3(60, ss.transform.localScale.y, 1);
                ss.transform.parent.transform.localPosition = new Vector3(ss.transform.parent.transform.localPosition.x, 0, 0);
                GameObject.Find("Majiang/player").GetComponent<UITable>().repositionNow = true;
            }
            for (int i = SceneSet.omj.standCards2.Count - 1; i >= 0; i--)
            {
                Debuger.Log((SceneSet.omj.standCards2.Count - i + 1) + "Right");
                UISprite ss = getRightSprite(SceneSet.omj.standCards2.Count - i + 1);
                ss.spriteName = "R" + SceneSet.omj.standCards2[i].ToString();
                ss.MakePixelPerfect();
                // Right cards are stacked downward 20 units apart: with 13 cards, i 12 goes to y
                // -20 and i 0 to y -260.
                ss.transform.localPosition = new Vector3(ss.transform.localPosition.x, -(20 * (SceneSet.omj.standCards2.Count - i - 1)) - 20, -1);
            }
            GameObject.Find("Majiang/right").GetComponent<UITable>().repositionNow = true;

            for (int i = SceneSet.omj.standCards3.Count - 1; i >= 0; i--)
            {
                Debuger.Log((SceneSet.omj.standCards3.Count - i + 1) + "TOp");
                UISprite ss = getOtherSideSprite(SceneSet.omj.standCards3.Count - i + 1);
                ss.spriteName = "T" + SceneSet.omj.standCards3[i].ToString();
                GameObject.Find("Majiang/top").GetComponent<UITable>().repositionNow = true;
            }      	
            // Left cards run forward: element i goes to slot i + 2 at y 27 + 22i, with depth Count
            // - i + 1, so earlier cards are drawn above later ones. Element 0 of 13 gets slot 2, y
            // 27 and depth 14.
            for (int i = 0; i < SceneSet.omj.standCards4.Count; i++)
            {
                Debuger.Log((i + 2) + "Left");
                UISprite ss = getLeftSprite(i + 2);
                ss.spriteName = "L" + SceneSet.omj.standCards4[i].ToString();
                ss.depth = (SceneSet.omj.standCards4.Count-i+1);
                ss.MakePixelPerfect();
                ss.transform.localPosition = new Vector3(ss.transform.localPosition.x, 27 + 22 * i, -1);
            }
			// The left table and its stand container are moved to fixed positions for the revealed
			// layout.
			GameObject.Find("Majiang/left").transform.localPosition = new Vector3(-330, 215, 0);
            GameObject.Find("left/leftstand").transform.localPosition = new Vector3(GameObject.Find("left/leftstand").transform.localPosition.x, -310, 0);

			
		}
		
		
		/// <summary>
		/// Pauses the music and plays the end voice for omj.overType. Type 1 picks by player1's
		/// roleId, and types 2 to 6 by getroler(); types outside 1 to 6 play nothing. Type 4 also
		/// activates paoMJ, which GameOver waits on before calling setDou.
		/// </summary>
		void Audios(){
			WindowShows.bgmusic.Pause();
			switch(SceneSet.omj.overType){
				
				case 1:
					// Even roleId picks the W clip here, the same split as the odd-M rule in the
					// other branches.
					if(SceneSet.player1.roleId %2 ==0){
						GameObject.Find("Wtype1").GetComponent<AudioSource>().Play();
					}else{
						GameObject.Find("Mtype1").GetComponent<AudioSource>().Play();
					}
				
					break;
				case 2:
					if(getroler()%2 ==1){
						GameObject.Find("Mtype2_"+randomint(3)).GetComponent<AudioSource>().Play();
					}else{
						GameObject.Find("Wtype2_"+randomint(3)).GetComponent<AudioSource>().Play();
					}
					break;
				case 3:
					if(getroler()%2 ==1){
						GameObject.Find("Mtype3_"+randomint(2)).GetComponent<AudioSource>().Play();
					}else{
						GameObject.Find("Wtype3_"+randomint(2)).GetComponent<AudioSource>().Play();
					}
					break;
				case 4:
					WindowShows.paoMJ.SetActive(true);
					if(getroler()%2 ==1){
						GameObject.Find("Mtype4").GetComponent<AudioSource>().Play();
					}else{
						GameObject.Find("Wtype4").GetComponent<AudioSource>().Play();
					}
					break;
				case 5:
					if(getroler()%2 ==1){
						GameObject.Find("Mtype5").GetComponent<AudioSource>().Play();
					}else{
						GameObject.Find("Wtype5").GetComponent<AudioSource>().Play();
					}
					break;
				case 6:
					if(getroler()%2 ==1){
						GameObject.Find("Mtype6_"+randomint(2)).GetComponent<AudioSource>().Play();
					}else{
						GameObject.Find("Wtype6_"+randomint(2)).GetComponent<AudioSource>().Play();
					}
					break;

			}

		}

        /// <summary>
        /// Returns the roleId of the first endScore entry whose flag is above 2, or 0 when there is
        /// none. Zero is even, so Audios then picks W clips.
        /// </summary>
        private int getroler()
        {
            for (int i = 0; i < SceneSet.omj.endScore.Count; i++)
            {
                Lantatix.Model.EndMj endmj = (Lantatix.Model.EndMj)SceneSet.omj.endScore[i];
                if (endmj.flag > 2)
                {
                    return endmj.roleId;
                }
            }
            return 0;
        }

        /// <summary>
        /// Writes each seat's result from endScore. Four passes match rows to players 1, 4, 2 and 3
        /// and fill jdouzi labels 3, 0, 1 and 2, plus each user's total and jiaopai sprite. Labels
        /// are indexed by GetComponentsInChildren order, so the panel's child order must stay
        /// fixed.
        /// </summary>
        void setDou()
        {
            for (int i = 0; i < SceneSet.omj.endScore.Count; i++)
            {
                Lantatix.Model.EndMj endmj = (Lantatix.Model.EndMj)SceneSet.omj.endScore[i];
                if (endmj.playerId == SceneSet.player1.id)
                {
                    // A zero or positive dou gets a plus sign and the hupai sound; a negative one
                    // keeps its minus and plays Bhupai. With daTing 10, the label is replaced by
                    // score prefixed with a plus sign.
                    if (endmj.dou >= 0)
                    {
                        GameObject.Find("hupai").GetComponent<AudioSource>().Play();
                        WindowShows.jdouzi.GetComponentsInChildren<UILabel>()[3].text = "+" + endmj.dou.ToString();
                    } else
                    {
                        GameObject.Find("Bhupai").GetComponent<AudioSource>().Play();
                        WindowShows.jdouzi.GetComponentsInChildren<UILabel>()[3].text = endmj.dou.ToString();
                    }
                    if (SceneSet.daTing == 10)
                    {
                        WindowShows.jdouzi.GetComponentsInChildren<UILabel>()[3].text = "+" + endmj.score.ToString();
                    }
                    // The shown total is douNum plus this round's dou: 500 and -30 give 470.
                    WindowShows.user1.GetComponentsInChildren<UILabel>()[0].text = (SceneSet.player1.douNum + endmj.dou).ToString();
                    WindowShows.Pjiaopai.enabled = true;
                    WindowShows.Pjiaopai.spriteName = endmj.flag.ToString();
                    WindowShows.Pjiaopai.MakePixelPerfect();
                }
            }
            for (int i = 0; i < SceneSet.omj.endScore.Count; i++)
            {
                Lantatix.Model.EndMj endmj = (Lantatix.Model.EndMj)SceneSet.omj.endScore[i];
                if (endmj.playerId == SceneSet.player4.id)
                {
                    WindowShows.user4.GetComponentsInChildren<UILabel>()[0].text = (SceneSet.player4.douNum + endmj.dou).ToString();
                    if (endmj.dou >= 0)
                    {
                        WindowShows.jdouzi.GetComponentsInChildren<UILabel>()[0].text = "+" + endmj.dou.ToString();
                    } else
                    {
                        WindowShows.jdouzi.GetComponentsInChildren<UILabel>()[0].text = endmj.dou.ToString();
                    }
                    if (SceneSet.daTing == 10)
                    {
                        WindowShows.jdouzi.GetComponentsInChildren<UILabel>()[0].text = "+" + endmj.score.ToString();
                    }
                    WindowShows.Ljiaopai.enabled = true;
                    WindowShows.Ljiaopai.spriteName = endmj.flag.ToString();
                    WindowShows.Ljiaopai.MakePixelPerfect();
                }
            }
            for (int i = 0; i < SceneSet.omj.endScore.Count; i++)
            {
                Lantatix.Model.EndMj endmj = (Lantatix.Model.EndMj)SceneSet.omj.endScore[i];
                if (endmj.playerId == SceneSet.player2.id)
                {
                    WindowShows.user2.GetComponentsInChildren<UILabel>()[0].text = (SceneSet.player2.douNum + endmj.dou).ToString();
                    if (endmj.dou >= 0)
                    {
                        WindowShows.jdouzi.GetComponentsInChildren<UILabel>()[1].text = "+" + endmj.dou.ToString();
                    } else
                    {
                        WindowShows.jdouzi.GetComponentsInChildren<UILabel>()[1].text = endmj.dou.ToString();
                    }
                    if (SceneSet.daTing == 10)
                    {
                        WindowShows.jdouzi.GetComponentsInChildren<UILabel>()[1].text = "+" + endmj.score.ToString();
                    }
                    WindowShows.Rjiaopai.enabled = true;
                    WindowShows.Rjiaopai.spriteName = endmj.flag.ToString();
                    WindowShows.Rjiaopai.MakePixelPerfect();
                }
            }
            for (int i = 0; i < SceneSet.omj.endScore.Count; i++)
            {
                Lantatix.Model.EndMj endmj = (Lantatix.Model.EndMj)SceneSet.omj.endScore[i];
                if (endmj.playerId == SceneSet.player3.id)
                {
                    WindowShows.user3.GetComponentsInChildren<UILabel>()[0].text = (SceneSet.player3.douNum + endmj.dou).ToString();
                    if (endmj.dou >= 0)
                    {
                        WindowShows.jdouzi.GetComponentsInChildren<UILabel>()[2].text = "+" + endmj.dou.ToString();
                    } else
                    {
                        WindowShows.jdouzi.GetComponentsInChildren<UILabel>()[2].text = endmj.dou.ToString();
                    }
                    if (SceneSet.daTing == 10)
                    {
                        WindowShows.jdouzi.GetComponentsInChildren<UILabel>()[2].text = "+" + endmj.score.ToString();
                    }
                    WindowShows.Tjiaopai.enabled = true;
                    WindowShows.Tjiaopai.spriteName = endmj.flag.ToString();
                    WindowShows.Tjiaopai.MakePixelPerfect();
                }
            }
            // Starting the tween lets GameOver place the children once the panel reaches y 85.
            WindowShows.jdouzi.GetComponent<TweenPosition>().enabled = true;
        }

        /// <summary>
        /// Fills one score row from endScore[row]. Unlike the bean panel, zero values get no plus
        /// sign here.
        /// </summary>
        void Score(string name, int row)
        {
           // Rows are read by position, so row must be below endScore.Count.
           Lantatix.Model.EndMj endmj = (Lantatix.Model.EndMj)SceneSet.omj.endScore[row];
			// MainPanel.model 1 swaps the coin icon. daTing 10 swaps the row badge together with
			// the tip text and icon.
			if(Lantatix.Sc0003.MainPanel.model==1){
				GameObject.Find("bi"+(row+1)).GetComponent<UISprite>().spriteName = "yinBi";
			}else{
				GameObject.Find("bi"+(row+1)).GetComponent<UISprite>().spriteName = "bi";
			}
			if(SceneSet.daTing==10){
				GameObject.Find("score"+(row+1)+"/Background").GetComponent<UISprite>().spriteName = "xun";
				WindowShows.warmObj.GetComponentsInChildren<UILabel>()[0].text ="温馨提示：点击    查看功勋算法";
				WindowShows.warmObj.GetComponentsInChildren<UISprite>()[0].spriteName="xun";
			}else{
				GameObject.Find("score"+(row+1)+"/Background").GetComponent<UISprite>().spriteName = "score";
				WindowShows.warmObj.GetComponentsInChildren<UILabel>()[0].text ="温馨提示：点击    查看积分算法";
				WindowShows.warmObj.GetComponentsInChildren<UISprite>()[0].spriteName="score";
			}
            UILabel dou = GameObject.Find(name + "/dou").GetComponent<UILabel>();
            if (endmj.dou > 0)
            {
                dou.text = "+" + endmj.dou;

            } else
            {
                dou.text = (endmj.dou).ToString();
            }
            UILabel hu = GameObject.Find(name + "/hu").GetComponent<UILabel>();
            // The hu label starts with HuName(flag). A flag not listed there yields null, which
            // string concatenation treats as empty.
            if (endmj.hu > 0)
            {
                hu.text = HuName(endmj.flag)+"+" + endmj.hu.ToString();
            } else
            {
                hu.text = HuName(endmj.flag)+ endmj.hu.ToString();
            }
            UILabel ji = GameObject.Find(name + "/ji").GetComponent<UILabel>();
            if (endmj.ji > 0)
            {
                ji.text = "+" + endmj.ji.ToString();
            } else
            {
                ji.text = endmj.ji.ToString();
            }
            UILabel gang = GameObject.Find(name + "/gang").GetComponent<UILabel>();
            if (endmj.gang > 0)
            {
                gang.text = "+" + endmj.gang.ToString();
            } else
            {
                gang.text = endmj.gang.ToString();
            }
            UILabel fang = GameObject.Find(name + "/fang").GetComponent<UILabel>();
            if (endmj.fang > 0)
            {
                fang.text = "+" + endmj.fang.ToString();
            } else
            {
                fang.text = endmj.fang.ToString();
            }
            UILabel score = GameObject.Find(name + "/score").GetComponent<UILabel>();
            if (endmj.score > 0)
            {
                score.text = "+" + endmj.score;
            } else
            {
                score.text = endmj.score.ToString();
            }
            UILabel zhuang = GameObject.Find(name + "/zhuang").GetComponent<UILabel>();
            if (endmj.zhuang > 0)
            {
                zhuang.text = "+" + endmj.zhuang;
            } else
            {
                zhuang.text = endmj.zhuang.ToString();
            }
            UILabel uName1 = GameObject.Find(name + "/name").GetComponent<UILabel>();
            uName1.text = endmj.nickname.ToString();
            UISprite head = GameObject.Find(name + "/tou").GetComponent<UISprite>();
            head.spriteName = "head" + endmj.roleId.ToString();
            // winnumb is drawn with up to three sprites: sign, tens and ones. 23 gives jia, 2 and
            // 3. -7 gives jian, a hidden tens sprite and 7. 0 hides the sign and tens and shows 0.
            if (endmj.winnumb == 0)
            {
                GameObject.Find(name+"/geshu/Sprite1").SetActive(false);
				GameObject.Find(name+"/geshu/Sprite2").SetActive(false);
				UISprite zero= GameObject.Find(name+"/geshu/Sprite3").GetComponent<UISprite>();
				zero.spriteName  = endmj.winnumb.ToString();
				 zero.MakePixelPerfect();
            } else if (endmj.winnumb > 0)
            {
				UISprite jiahao = GameObject.Find(name+"/geshu/Sprite1").GetComponent<UISprite>();
                 UISprite ones = GameObject.Find(name+"/geshu/Sprite3").GetComponent<UISprite>();
				 jiahao.spriteName = "jia";
				 jiahao.MakePixelPerfect();
				// The tens sprite is hidden under 10. Hidden sprites are not re-enabled
				// anywhere, so later rounds rely on the scene being reloaded.
				if(endmj.winnumb>=10){
				 	UISprite tens = GameObject.Find(name+"/geshu/Sprite2").GetComponent<UISprite>();
					tens.spriteName = (endmj.winnumb/10).ToString();
					 tens.MakePixelPerfect();
				}else{
					GameObject.Find(name+"/geshu/Sprite2").SetActive(false);
				}
				ones.spriteName = (endmj.winnumb%10).ToString();

               
            } else if (endmj.winnumb < 0)
            {
				 UISprite jianhao = GameObject.Find(name+"/geshu/Sprite1").GetComponent<UISprite>();
                 UISprite ones = GameObject.Find(name+"/geshu/Sprite3").GetComponent<UISprite>();
				jianhao.spriteName = "jian";
				 jianhao.MakePixelPerfect();
				if(endmj.winnumb<=-10){
				 UISprite tens = GameObject.Find(name+"/geshu/Sprite2").GetComponent<UISprite>();
					// C# division truncates toward zero and the remainder keeps the dividend's
					// sign, so for -23 Abs(-23 / 10) is 2 and Abs(-23 % 10) is 3.
					tens.spriteName = System.Math.Abs(endmj.winnumb/10).ToString();
					tens.MakePixelPerfect();
				}else{
					GameObject.Find(name+"/geshu/Sprite2").SetActive(false);
				}
				ones.spriteName = System.Math.Abs(endmj.winnumb%10).ToString();
               ones.MakePixelPerfect();
            }
            // Lays out the sign and digit sprites again after some of them were hidden.
            GameObject.Find(name+"/geshu").GetComponent<UITable>().repositionNow = true;


        }

        /// <summary>
        /// Maps an end flag to the text prefix of the hu label. Flags 0 and 1 give an empty string,
        /// and flags not listed give null.
        /// </summary>
        string HuName(int flag)
        {
            switch (flag)
            {
                case 0:
                    return string.Empty;
                case 1:
                    return string.Empty;
				case 11:
                    return "自摸";
                case 12:
                    return "自摸大对子";
                case 13:
                    return "自摸小七对";
				case 14:
                    return "自摸龙七对";
                case 15:
                    return "自摸清一色";
                case 16:
                    return "自摸清大对";
                case 17:
                    return "自摸清七对";
                case 18:
                    return "自摸青龙背";
                case 19:
                    return "杠开";
                case 21:
                    return "平胡";
                case 22:
                    return "大对子";
                case 23:
                    return "小七对";
                case 24:
                    return "龙七对";
                case 25:
                    return "清一色";
                case 26:
                    return "清大对";
                case 27:
                    return "清七对";
                case 28:
                    return "青龙背";
                case 29:
                    return "热炮";
				case 30:
                    return "抢杠";

            }
            return null;

        }

        /// <summary>
        /// Restarts a sprite animation at 7 frames per second without looping. Its isPlaying then
        /// turns false at the end, so Update or GameOver can hide the object.
        /// </summary>
        void resetSa(GameObject o)
        {
            UISpriteAnimation anim = o.GetComponent<UISpriteAnimation>();
            anim.Reset();
            anim.framesPerSecond = 7;
            anim.loop = false;
        }
		
		
		/// <summary>
		/// Builds the room number from datNumber and fangNumber. The assignment to a string
		/// compiles only if at least one of them is a string, so + joins text rather than adding.
		/// The text, with SceneSet.updateUrl in it, is handed to StringUtil.shareBySMS.
		/// </summary>
		void  CallSmsShare(){
			string datNberStr=SceneSet.datNumber+SceneSet.fangNumber;
			string shareContent="亲，我在贵阳捉鸡麻将手机游戏中开了私密包房【"+datNberStr+"房间】，快快来战斗！没有安装游戏的先下载"+SceneSet.updateUrl+"\n（安卓）";
			Lantatix.Utils.StringUtil.shareBySMS(shareContent);
		}
		
		/// <summary>
		/// Passes sharing on to StringUtil.ShareMethod and does nothing else.
		/// </summary>
		void onCamera(){
			Lantatix.Utils.StringUtil.ShareMethod();
		}

    }
}
