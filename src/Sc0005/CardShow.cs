/*
 * Redraws a four-seat mahjong table from shared static state by moving, restyling, creating and
 * destroying NGUI objects that it finds by name in the scene. Other code fills the seat lists and
 * counters and raises is100Ok. Update waits until beforeOver is also set, lets two frames
 * divisible by 20 pass, then clears is100Ok and runs cardShow once. cardShow reads SceneSet.mj and
 * the per-seat lists, rebuilds hands, discards and meld rows for the player, right, top and left
 * seats in that order, sets flags on PlayerCard, CardClick and SceneSet, and closes the loading
 * panel. That panel is opened when isDrak is raised and animated by a repeating invoke until
 * cardShow closes it.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;
using System;

namespace Lantatix.Sc0005
{
		/// <summary>
		/// Most state is static and is read by cardShow. Apart from the resets in Start, values
		/// such as the seat lists, cfjActor, zrjActor and the BaoTing flags are never assigned in
		/// this class, so they only take effect when outside code sets them. The instance fields
		/// below are scratch values that cardShow works out again on each call.
		/// </summary>
		public class CardShow : MonoBehaviour
		{

		public static int oldPstand = 0; // 上轮玩家手牌张数
		public static int oldRstand = 0; // 上轮右家手牌张数
		public static int oldLstand = 0; // 上轮左家手牌张数
		public static int oldTstand = 0; // 上轮对家手牌张数
		public static int oldPout = 0; // 上轮玩家碰区张数
		public static int oldRout = 0;
		public static int oldTout = 0;
		public static int oldLout = 0;
		/// <summary>
		/// cardShow treats stand2 as the right seat's hand size, and stand3 and stand4 as the top
		/// and left seats' hand sizes. The meld count is 13 minus it, and slots right2 up to
		/// right(stand2+1) are kept while higher ones are destroyed. After the right seat draws,
		/// cardShow lowers stand2 by one and never adds the tile back, so the lower value is what
		/// other code sees afterwards.
		/// </summary>
		public static int stand2 = 0; // 临时标志位
		public static int stand3 = 0; // 临时标志位
		public static int stand4 = 0; // 临时标志位

		/// <summary>
		/// Discard tile ids for the player, right, top and left seats. cardShow rebuilds every
		/// discard sprite from these on each call and casts each entry with (int), so the lists
		/// must hold boxed ints or the cast throws. Start replaces all four with empty lists.
		/// </summary>
		public static ArrayList pout;
		public static ArrayList rout;
		public static ArrayList tout;
		public static ArrayList lout;
		
		/// <summary>
		/// Meld tile ids per seat, one entry per meld. Unlike the discard lists, these are created
		/// once when the class loads and Start never clears them. Static fields keep their values
		/// across scene loads, so their contents outlast a reload unless other code empties them.
		/// </summary>
		public static ArrayList pPeng = new ArrayList ();
		public static ArrayList rPeng = new ArrayList ();
		public static ArrayList tPeng = new ArrayList ();
		public static ArrayList lPeng = new ArrayList ();
		
		/// <summary>
		/// In cardShow, a plain gang shows four face sprites, with the fourth switched on when an
		/// existing object is reused. Tgang entries below are drawn the same way.
		/// </summary>
		public static ArrayList pGang = new ArrayList ();
		public static ArrayList rGang = new ArrayList ();
		public static ArrayList tGang = new ArrayList ();
		public static ArrayList lGang = new ArrayList ();
		
		/// <summary>
		/// Dgang entries, and the Ngang entries below, keep the first three face sprites and put a
		/// fixed sprite in the fourth slot: playerG for the player, ltG for the right and left
		/// seats, and topG for the top seat.
		/// </summary>
		public static ArrayList pDgang = new ArrayList ();
		public static ArrayList rDgang = new ArrayList ();
		public static ArrayList tDgang = new ArrayList ();
		public static ArrayList lDgang = new ArrayList ();
		
		public static ArrayList pTgang = new ArrayList ();
		public static ArrayList rTgang = new ArrayList ();
		public static ArrayList tTgang = new ArrayList ();
		public static ArrayList lTgang = new ArrayList ();
		
		public static ArrayList pNgang = new ArrayList ();
		public static ArrayList rNgang = new ArrayList ();
		public static ArrayList tNgang = new ArrayList ();
		public static ArrayList lNgang = new ArrayList ();
		
		/// <summary>
		/// Ting flags per seat, read near the middle of cardShow. The player's flag also latches
		/// PlayerCard.baooting to true. For the other three seats, cardShow only ever switches the
		/// marker on; nothing in this class switches it off.
		/// </summary>
		public static bool pBaoTing = false;
		public static bool rBaoTing = false;
		public static bool tBaoTing = false;
		public static bool lBaoTing = false;

		/// <summary>
		/// Seat numbers for the chong and ze markers: 1 is the player, 2 right, 3 top and 4 left,
		/// as the branches in cardShow map them. Zero or any other value shows neither marker. When
		/// both name the same seat, that seat ends up with ze, because the ze pass runs second.
		/// </summary>
		public static int cfjActor = 0;
		public static int zrjActor = 0;
				
		public static bool overShow = true;
		/// <summary>
		/// Set to true only in the first-layout branch of cardShow, which runs while the player's
		/// hand container is still hidden.
		/// </summary>
		public static bool openTime = false;
		/// <summary>
		/// Latches: once Update sees is100Ok together with lastActionId 1, this stays true until
		/// Start runs again, so every later redraw needs only is100Ok.
		/// </summary>
		public static bool beforeOver = false;
		/// <summary>
		/// Only the value 1 matters in this class. Together with is100Ok it arms beforeOver.
		/// </summary>
		public static int lastActionId = 0;
		/// <summary>
		/// Upper bound for the slot-cleanup loops in cardShow: the container's child count, or one
		/// more than that when the seat did not just draw.
		/// </summary>
		private int totalPCard = 0;
		private int totalRCard = 0;
		private int totalTCard = 0;
		private int totalLCard = 0; // 本轮玩家手牌张数
		/// <summary>
		/// Child counts of each discard container, taken before its old children are destroyed.
		/// </summary>
		private int delPCard = 0;
		private int delRCard = 0;
		private int delTCard = 0;
		private int delLCard = 0; // 需要删除的张数
		/// <summary>
		/// Child count minus one of each meld container. It is used as the last index, so the
		/// collecting loop visits every child.
		/// </summary>
		private int oldPeng = 0;
		private int oldRpeng = 0;
		private int oldTpeng = 0;
		private int oldLpeng = 0; // 上轮碰杠数张数
		/// <summary>
		/// Tile ids parsed from the names of meld objects already in each container. cardShow
		/// removes an entry whenever it reuses that object, so each object is restyled at most once
		/// per redraw.
		/// </summary>
		private ArrayList oPPArr = new ArrayList (); // 存储上轮碰杠字段后缀
		private ArrayList oRArr = new ArrayList ();
		private ArrayList oTArr = new ArrayList ();
		private ArrayList oLArr = new ArrayList ();

		/// <summary>
		/// Raised by other code to ask for a redraw. Update clears it just before calling cardShow,
		/// so each raise yields one redraw.
		/// </summary>
		public static bool is100Ok = false;
		/// <summary>
		/// Found by name in Start. loadingShow, openLoading and closeLoading use these without null
		/// checks, so Start must have run and found them first.
		/// </summary>
		GameObject dot1;
		GameObject dot2;
		GameObject dot3;
		GameObject loading;
		
		/// <summary>
		/// Resets the static state when the scene starts, since static fields otherwise keep values
		/// from an earlier scene. The meld lists and dotNum are left as they were. GameObject.Find
		/// returns only active objects, so Panel_loading must be active when the scene starts or
		/// the SetActive call on loading fails on null.
		/// </summary>
		void Start ()
		{
            is100Ok = false;
			oldPstand = 0; // 上轮玩家手牌张数
			oldRstand = 0; // 上轮右家手牌张数
			oldTstand = 0; // 上轮对家手牌张数
			oldLstand = 0; // 上轮左家手牌张数
			oldPout = 0; // 上轮玩家碰区张数
			oldRout = 0;
			oldTout = 0;
			oldLout = 0;
			stand2 = 0; // 临时标志位
			stand3 = 0; // 临时标志位
			stand4 = 0; // 临时标志位
			
			pout = new ArrayList ();
			rout = new ArrayList ();
			tout = new ArrayList ();
			lout = new ArrayList ();
			pBaoTing = false;
			rBaoTing = false;
			tBaoTing = false;
			lBaoTing = false;
			
			cfjActor = 0;
			zrjActor = 0;
					
			overShow = true;
			openTime = false;
			beforeOver = false;
			lastActionId = 0;
			totalPCard = 0;
			totalRCard = 0;
			totalTCard = 0;
			totalLCard = 0; // 本轮玩家手牌张数
			delPCard = 0;
			delRCard = 0;
			delTCard = 0;
			delLCard = 0; // 需要删除的张数
			oldPeng = 0;
			oldRpeng = 0;
			oldTpeng = 0;
			oldLpeng = 0; // 上轮碰杠数张数
			oPPArr = new ArrayList (); // 存储上轮碰杠字段后缀
			oRArr = new ArrayList ();
			oTArr = new ArrayList ();
			oLArr = new ArrayList ();
			
			isDrak = false;
			dot1 = GameObject.Find ("Sprite_dou1");
			dot2 = GameObject.Find ("Sprite_dou2");
			dot3 = GameObject.Find ("Sprite_dou3");
			loading = GameObject.Find ("Panel_loading");
			
			loading.SetActive (false);
			waitTime = 0;
		}

		/// <summary>
		/// Polls the flags once per frame. Example: is100Ok and beforeOver both become true on
		/// frame 103; frame 120 raises waitTime to 1 and frame 140 raises it to 2, so cardShow runs
		/// on frame 140 and waitTime returns to 0. The delay ranges from 20 to 39 frames depending
		/// on the starting frame. If is100Ok drops in between, waitTime keeps its partial count
		/// into the next wait.
		/// </summary>
		void Update ()
		{
			// A one-shot request: clearing it first means openLoading runs once per raise, not
			// once per frame.
			if (isDrak) {
				isDrak = false;
				openLoading ();	
			}
			// This check runs before the one below in the same frame, so the frame that sees
			// lastActionId 1 can already count toward the delay.
			if (is100Ok == true && lastActionId == 1) {
				beforeOver = true;
			}
			if (is100Ok == true && beforeOver == true) {
				Debuger.Log ("----------" + Time.frameCount);
				if (Time.frameCount % 20 == 0) {
					waitTime++;
					if (waitTime == 2) {
						waitTime = 0;
						is100Ok = false;
						cardShow ();
					}
				}
			}
		}

		/// <summary>
		/// Switches off three WindowShows panels together. Each must already be assigned, because
		/// SetActive is called on them without a check.
		/// </summary>
		void closeChat ()
		{
			WindowShows.Changyy.SetActive (false);
			WindowShows.Biaoq.SetActive (false);
			WindowShows.biaoqing.SetActive (false);
		}
		
		/// <summary>
		/// Rebuilds the whole table view in one pass from SceneSet.mj and the static seat lists, in
		/// a fixed order: first-time layout, meld counts, markers, action window and arrow, ting
		/// markers, last discard, hands, discard rows, meld rows, then action flags and the loading
		/// panel. Objects removed with Destroy stay in the scene until the end of the frame, so
		/// every child count and Find in this method still sees them.
		/// </summary>
		void cardShow ()
		{
			// Cleared on every redraw and set again near the end only when nextActor is 1 and an
			// action from 2 to 98 is offered.
			PlayerCard.isZdTuog = false;
			WindowShows.Button_carmer.SetActive (true);
			// A hidden SelftCard means the hand has not yet been shown, so this one-time layout
			// runs only on the first redraw. After SelftCard is made active below, later calls
			// skip this block.
			if (!WindowShows.SelftCard.activeSelf) {
				// Each of these paths must exist, because GetComponent is called directly on the
				// Find result.
				GameObject.Find ("playeruser/isreading").GetComponent<UISprite> ().enabled = false;
				GameObject.Find ("leftuser/isreading").GetComponent<UISprite> ().enabled = false;
				GameObject.Find ("rightuser/isreading").GetComponent<UISprite> ().enabled = false;
				GameObject.Find ("topuser/isreading").GetComponent<UISprite> ().enabled = false;

				WindowShows.playeruser.transform.localPosition = new Vector3 (-265f, -90f, 0);
				WindowShows.rightuser.transform.localPosition = new Vector3 (367f, -50f, 0);
				WindowShows.topuser.transform.localPosition = new Vector3 (-225f, 222f, 0);
				WindowShows.leftuser.transform.localPosition = new Vector3 (-364f, 50f, 0);
				
				WindowShows.dengdai.SetActive (false);

				WindowShows.tableNum.enabled = false;
				WindowShows.signInfo.enabled = false;
				if (WindowShows.SMS.activeSelf) {
					WindowShows.SMS.SetActive (false);
				}
				WindowShows.Button_mall.SetActive (true);
				WindowShows.MahjongWindow.SetActive (true);
				WindowShows.SelftCard.SetActive (true);
				WindowShows.LeftCard.SetActive (true);
				WindowShows.RightCard.SetActive (true);
				WindowShows.OtherSideCard.SetActive (true);
				// Only the dealer begins with the extra tile. Seat 1 shows it through
				// playerMoCard; seats 2 to 4 show it through the first slot of their row (right1,
				// top1, left1), and the other seats' first slots are hidden. A ZhuangId outside 1
				// to 4 leaves all of these as they were.
				if (SceneSet.ZhuangId == 1) {
					WindowShows.playerMoCard.SetActive (true);
					GameObject.Find ("rightstand/right" + 1).GetComponent<UISprite> ().enabled = false;
					GameObject.Find ("topstand/top" + 1).GetComponent<UISprite> ().enabled = false;
					GameObject.Find ("leftstand/left" + 1).GetComponent<UISprite> ().enabled = false;
				} else if (SceneSet.ZhuangId == 2) {
					GameObject.Find ("rightstand/right" + 1).GetComponent<UISprite> ().enabled = true;
					WindowShows.playerMoCard.SetActive (false);
					GameObject.Find ("topstand/top" + 1).GetComponent<UISprite> ().enabled = false;
					GameObject.Find ("leftstand/left" + 1).GetComponent<UISprite> ().enabled = false;
				} else if (SceneSet.ZhuangId == 3) {
					GameObject.Find ("topstand/top" + 1).GetComponent<UISprite> ().enabled = true;
					WindowShows.playerMoCard.SetActive (false);
					GameObject.Find ("rightstand/right" + 1).GetComponent<UISprite> ().enabled = false;
					GameObject.Find ("leftstand/left" + 1).GetComponent<UISprite> ().enabled = false;
				} else if (SceneSet.ZhuangId == 4) {
					GameObject.Find ("leftstand/left" + 1).GetComponent<UISprite> ().enabled = true;
					WindowShows.playerMoCard.SetActive (false);
					GameObject.Find ("rightstand/right" + 1).GetComponent<UISprite> ().enabled = false;
					GameObject.Find ("topstand/top" + 1).GetComponent<UISprite> ().enabled = false;
				}
				WindowShows.shenpai.SetActive (true);
				PlayerCard.isLiaot = true;
				openTime = true;
			}
			
			// 表示玩家的手牌张数
			if (SceneSet.mj.actor == 1 && SceneSet.mj.action == 1) {
				// After the player's own draw, stand already holds the drawn tile, so one is taken
				// off before subtracting from 13. Example: 11 tiles including the draw gives 13 -
				// 10 = 3; without a draw, 10 tiles gives the same 3.
				PlayerCard.Ppeng = 13 - ((PlayerCard.stand.Count) - 1);
			} else {
				PlayerCard.Ppeng = 13 - PlayerCard.stand.Count;
			}
			if (SceneSet.mj.actor == 2 && SceneSet.mj.action == 1) {
				// stand2 still includes the drawn tile at this point. It is lowered further down,
				// after this value has been taken.
				PlayerCard.Rpeng = 13 - (stand2 - 1);
			} else {
				PlayerCard.Rpeng = 13 - stand2;
			}
			if (SceneSet.mj.actor == 3 && SceneSet.mj.action == 1) {
				PlayerCard.Tpeng = 13 - (stand3 - 1);
			} else {
				PlayerCard.Tpeng = 13 - stand3;
			}
			if (SceneSet.mj.actor == 4 && SceneSet.mj.action == 1) {
				PlayerCard.Lpeng = 13 - (stand4 - 1);
			} else {
				PlayerCard.Lpeng = 13 - stand4;
			}
			
			// 显示冲或者责任家
			if (cfjActor == 1) {
				// Markers are only switched on here. A marker shown in an earlier redraw stays
				// visible even after cfjActor and zrjActor return to 0.
				WindowShows.pchongji.enabled = true;
				WindowShows.pchongji.spriteName = "chong";
			} else if (cfjActor == 2) {
				WindowShows.rchongji.enabled = true;
				WindowShows.rchongji.spriteName = "chong";
			} else if (cfjActor == 3) {
				WindowShows.tchongji.enabled = true;
				WindowShows.tchongji.spriteName = "chong";
			} else if (cfjActor == 4) {
				WindowShows.lchongji.enabled = true;
				WindowShows.lchongji.spriteName = "chong";
			}
			// Runs after the chong pass, so a seat named by both ends up showing ze.
			if (zrjActor == 1) {
				WindowShows.pchongji.enabled = true;
				WindowShows.pchongji.spriteName = "ze";
			} else if (zrjActor == 2) {
				WindowShows.rchongji.enabled = true;
				WindowShows.rchongji.spriteName = "ze";
			} else if (zrjActor == 3) {
				WindowShows.tchongji.enabled = true;
				WindowShows.tchongji.spriteName = "ze";
			} else if (zrjActor == 4) {
				WindowShows.lchongji.enabled = true;
				WindowShows.lchongji.spriteName = "ze";
			}
			
			WindowShows.painumber.text = SceneSet.mj.cardNum.ToString ();
			WindowShows.zhuang.SetActive (true);
			WindowShows.zhuang.GetComponentInChildren<UILabel> ().enabled = true;
			WindowShows.zhuang.GetComponentInChildren<UILabel> ().text = SceneSet.lianZhuang.ToString ();
			// Moves the dealer badge next to the dealer's seat. Any other ZhuangId leaves the
			// badge where it last was.
			if (SceneSet.ZhuangId == 1) {
				WindowShows.zhuang.transform.localPosition = new Vector3 (0f, -230f, 0f);
			} else if (SceneSet.ZhuangId == 2) {
				WindowShows.zhuang.transform.localPosition = new Vector3 (350f, -128f, 0f);
			} else if (SceneSet.ZhuangId == 3) {
				WindowShows.zhuang.transform.localPosition = new Vector3 (-286f, 188f, 0f);
			} else if (SceneSet.ZhuangId == 4) {
				WindowShows.zhuang.transform.localPosition = new Vector3 (-378f, -30f, 0f);
			}
			// Both windows are hidden on every redraw. The action window comes back only on the
			// player's turn.
			WindowShows.MovingWindow.SetActive (false);
			WindowShows.outCard.SetActive (false);
			if (SceneSet.mj.nextActor == 1) {
				// The action window appears when the player has two or more choices, or one choice
				// of 9. nextActions must hold at least one entry whenever nextActor is 1, because
				// index 0 is read whenever fewer than two are offered.
				if (SceneSet.mj.nextActions.Count >= 2 || (int)SceneSet.mj.nextActions [0] == 9) {
					WindowShows.MovingWindow.SetActive (true);
					// PlayerCard.baooting is read here before the ting block further down sets it
					// from pBaoTing, so this uses the value left by earlier calls or by other
					// code.
					if (PlayerCard.baooting == true) {
						if (SceneSet.mj.nextActions.Count == 1 && (int)SceneSet.mj.nextActions [0] == 9) {
							WindowShows.MovingWindow.transform.localPosition = new Vector3 (0, -60f, -5f);	
						} else {
							WindowShows.MovingWindow.transform.localPosition = new Vector3 (-40, -60f, -5f);							
						}
					} else {// 更改移动数据接口返回的位置变量
						// Shifts the row 40 units left for each button after the first. Example:
						// three actions place it at x = -80; one action at x = 0.
						WindowShows.MovingWindow.transform.localPosition = new Vector3 (-(SceneSet.mj.nextActions.Count - 1) * 40f, -60f, -5f);
					}
					WindowShows.MovingWindow.GetComponent<UIGrid> ().repositionNow = true;
				}
			}
			
			// 为按钮的显示或关闭做准备
			WindowShows.peng.SetActive (false);
			// Every action button is hidden on each redraw, and this method never shows any of
			// them again.
			WindowShows.gangm.SetActive (false);
			WindowShows.ganga.SetActive (false);
			WindowShows.gangz.SetActive (false);
			WindowShows.ting.SetActive (false);
			WindowShows.qi.SetActive (false);
			WindowShows.jygang.SetActive (false);
			
			// 方向旋转对应的数据接口的返回值
			if (SceneSet.mj.nextActor == 1) {
				// The arrow is hidden when that seat has two or more actions, or the last action
				// was 7, 8 or 9. Otherwise it is placed by the seat and turned 180 degrees for the
				// player, 270 for right, 0 for top and 90 for left. times is set to 16 in every
				// branch for seats 1 to 4; any other nextActor leaves both the arrow and times
				// unchanged.
				if (SceneSet.mj.nextActions.Count >= 2 || SceneSet.mj.action == 7 || SceneSet.mj.action == 8 || SceneSet.mj.action == 9) {
					WindowShows.fangxiang.SetActive (false);
					PlayerCard.times = 16;
					
				} else {
					WindowShows.fangxiang.SetActive (true);
					WindowShows.fangxiang.transform.localPosition = new Vector3 (0, -27, 0); // 方向移动
					WindowShows.fangxiang.transform.eulerAngles = new Vector3 (0, 0, 180); // 方向旋转
					PlayerCard.times = 16;
				}
			} else if (SceneSet.mj.nextActor == 2) {
				if (SceneSet.mj.nextActions.Count >= 2 || SceneSet.mj.action == 7 || SceneSet.mj.action == 8 || SceneSet.mj.action == 9) {
					WindowShows.fangxiang.SetActive (false);
					PlayerCard.times = 16;
				} else {
					WindowShows.fangxiang.SetActive (true);
					WindowShows.fangxiang.transform.localPosition = new Vector3 (100, 50f, 0); // 方向移动
					WindowShows.fangxiang.transform.eulerAngles = new Vector3 (0, 0, 270); // 方向旋转
					PlayerCard.times = 16;
				}
			} else if (SceneSet.mj.nextActor == 3) {
				if (SceneSet.mj.nextActions.Count >= 2 || SceneSet.mj.action == 7 || SceneSet.mj.action == 8 || SceneSet.mj.action == 9) {
					WindowShows.fangxiang.SetActive (false);
					PlayerCard.times = 16;
				} else {
					WindowShows.fangxiang.SetActive (true);
					WindowShows.fangxiang.transform.localPosition = new Vector3 (0, 90, 0); // 方向移动
					WindowShows.fangxiang.transform.eulerAngles = new Vector3 (0, 0, 0); // 方向旋转
					PlayerCard.times = 16;
				}
			} else if (SceneSet.mj.nextActor == 4) {
				if (SceneSet.mj.nextActions.Count >= 2 || SceneSet.mj.action == 7 || SceneSet.mj.action == 8 || SceneSet.mj.action == 9) {
					WindowShows.fangxiang.SetActive (false);
					PlayerCard.times = 16;
				} else {
					WindowShows.fangxiang.SetActive (true);
					WindowShows.fangxiang.transform.localPosition = new Vector3 (-100, 50f, 0); // 方向移动
					WindowShows.fangxiang.transform.eulerAngles = new Vector3 (0, 0, 90); // 方向旋转
					PlayerCard.times = 16;
				}
			}
			
			// 四家报听界面的显示
			if (pBaoTing) {
				// Once the player has declared ting, baooting is latched to true and is never
				// cleared in this class. Without the flag, the robot and background buttons are
				// shown instead.
				PlayerCard.baooting = true;
				WindowShows.Baoting.SetActive (true);
				WindowShows.playerbaoting.SetActive (true);
			} else {
				WindowShows.robot.SetActive (true);
				WindowShows.bgbutton.SetActive (true);
			}
			if (rBaoTing) {
				WindowShows.rightbaoting.SetActive (true);
			}
			if (tBaoTing) {
				WindowShows.topbaoting.SetActive (true);
			}
			if (lBaoTing) {
				WindowShows.leftbaoting.SetActive (true);
			}
			// The last-discard display for every seat is cleared first; then only the seat whose
			// action is 2 gets its marker back, so at most one seat is marked. All four seats use
			// the P image set with cardId.
			WindowShows.Pchubg.SetActive (false);
			WindowShows.Pchu.enabled = false;
		
			WindowShows.Ppeng.enabled = false;
			WindowShows.Rchubg.SetActive (false);
			WindowShows.Rchu.enabled = false;
			
			WindowShows.Rpeng.enabled = false;
			WindowShows.Tchubg.SetActive (false);
			WindowShows.Tchu.enabled = false;
			
			WindowShows.Tpeng.enabled = false;
			WindowShows.Lchubg.SetActive (false);
			WindowShows.Lchu.enabled = false;
			
			WindowShows.Lpeng.enabled = false;
			if (SceneSet.mj.actor == 1 && SceneSet.mj.action == 2) {
				WindowShows.Pchubg.SetActive (true);
				WindowShows.Pchu.enabled = true;
				WindowShows.Pchu.spriteName = "P" + SceneSet.mj.cardId;
			}
			if (SceneSet.mj.actor == 2 && SceneSet.mj.action == 2) {
				WindowShows.Rchubg.SetActive (true);
				WindowShows.Rchu.enabled = true;
				WindowShows.Rchu.spriteName = "P" + SceneSet.mj.cardId;
			}
			if (SceneSet.mj.actor == 3 && SceneSet.mj.action == 2) {
				WindowShows.Tchubg.SetActive (true);
				WindowShows.Tchu.enabled = true;
				WindowShows.Tchu.spriteName = "P" + SceneSet.mj.cardId;
			}
			if (SceneSet.mj.actor == 4 && SceneSet.mj.action == 2) {
				WindowShows.Lchubg.SetActive (true);
				WindowShows.Lchu.enabled = true;
				WindowShows.Lchu.spriteName = "P" + SceneSet.mj.cardId;
			}
			
			// 显示玩家的摸牌，并且将摸到的牌放到正确的位置
			if (SceneSet.mj.actor == 1 && SceneSet.mj.action == 1) {
				// On the player's own draw, the drawn tile goes to playerMoCard, and the first
				// matching copy is taken out of stand so that the sorted row below shows only the
				// other tiles. Only one copy is removed, so a hand holding two of that tile keeps
				// the second in the row.
				WindowShows.playerMoCard.SetActive (true);
				WindowShows.playerMoCard.GetComponentsInChildren<UISprite> () [0].spriteName = "P" + SceneSet.mj.cardId;
				WindowShows.playerMoCard.transform.localPosition = new Vector3 (0, 0, 0);
				for (int i = 0; i < PlayerCard.stand.Count; i++) {
					if ((int)PlayerCard.stand [i] == SceneSet.mj.cardId) {
						PlayerCard.stand.RemoveAt (i); // 去除将要放到摸的牌放到手牌之内
						break;
					}
				}
				PlayerCard.stand.Sort (); // 排序
				totalPCard = WindowShows.SelftCard.transform.childCount; // 玩家现在手牌张数
			} else {
				WindowShows.playerMoCard.transform.localPosition = new Vector3 (0, 0, 0);
				WindowShows.playerMoCard.SetActive (false);
				// Without a draw, the cleanup bound is one past the container's child count.
				totalPCard = WindowShows.SelftCard.transform.childCount + 1;
			}

			// Fills slots player2 upward by reading stand backwards, leaving player1 for the drawn
			// tile. Example: with 13 tiles, stand[12] goes to player2 and stand[0] goes to
			// player14. Every slot up to player(stand.Count+1) must exist, because GetComponent is
			// called on the Find result directly.
			for (int i = (PlayerCard.stand.Count) - 1; i >= 0; i--) {
				UISprite slotSprite = GameObject.Find ("playerstand/player" + ((PlayerCard.stand.Count) - i + 1) + "/Background")
						.GetComponent<UISprite> ();
				slotSprite.spriteName = "P" + PlayerCard.stand [i].ToString (); // 横躺的麻将
				slotSprite.transform.parent.gameObject.transform.localPosition = new Vector3 (
						slotSprite.transform.parent.gameObject.transform.localPosition.x, 0f, 0f); // 设定y值相同
			}
			// Removes the slots past the last filled one. Example: 10 tiles fill player2 to
			// player11; with totalPCard at 14, the loop destroys player12, player13 and player14.
			for (int i = (PlayerCard.stand.Count) + 2; i <= totalPCard; i++) {// +2 因为加了一个freepai
				UnityEngine.Object.Destroy (GameObject.Find ("playerstand/player" + i)); // 删除多余的gameobject单位
			}


			// 显示右家的摸牌
			if (SceneSet.mj.actor == 2 && SceneSet.mj.action == 1) {
				// Slot right1 stands for the tile just drawn. Only its visibility changes, since
				// no tile id is drawn for the other seats. The lowered stand2 then keeps slots
				// right2 to right(stand2+1) for the rest of the hand.
				GameObject.Find ("rightstand/right1").GetComponent<UISprite> ().enabled = true;
				stand2--; // 让右家的手牌为本轮中自己摸牌之前的
				totalRCard = WindowShows.RightCard.transform.childCount; // 右家现在手牌张数
			} else {
				GameObject.Find ("rightstand/right1").GetComponent<UISprite> ().enabled = false;
				totalRCard = WindowShows.RightCard.transform.childCount + 1;
			}
			// Example: with no draw, stand2 of 10 and 14 children give a bound of 15, so the loop
			// destroys right12 through right15.
			for (int i = stand2 + 2; i <= totalRCard; i++) {
				UnityEngine.Object.Destroy (GameObject.Find ("rightstand/right" + i));//右家
			}

			// 显示对家的摸牌
			if (SceneSet.mj.actor == 3 && SceneSet.mj.action == 1) {
				// Same scheme as the right seat, using top1, stand3 and the OtherSideCard child
				// count.
				GameObject.Find ("topstand/top1").GetComponent<UISprite> ().enabled = true;
				stand3--; // 让对家的手牌为本轮中自己摸牌之前的
				totalTCard = WindowShows.OtherSideCard.transform.childCount; // 对家现在手牌张数
			} else {
				GameObject.Find ("topstand/top1").GetComponent<UISprite> ().enabled = false;
				totalTCard = WindowShows.OtherSideCard.transform.childCount + 1;
			}
			for (int i = stand3 + 2; i <= totalTCard; i++) {
				UnityEngine.Object.Destroy (GameObject.Find ("topstand/top" + i));//对家
			}
			
			// 显示左家的摸牌
			if (SceneSet.mj.actor == 4 && SceneSet.mj.action == 1) {
				// Same scheme again for the left seat, using left1, stand4 and the LeftCard child
				// count.
				GameObject.Find ("leftstand/left1").GetComponent<UISprite> ().enabled = true;
				stand4--; // 让左家的手牌为本轮中自己摸牌之前的
				totalLCard = WindowShows.LeftCard.transform.childCount; // 左家现在手牌张数
			} else {
				GameObject.Find ("leftstand/left1").GetComponent<UISprite> ().enabled = false;
				totalLCard = WindowShows.LeftCard.transform.childCount + 1;
			}
			for (int i = stand4 + 2; i <= totalLCard; i++) {
				UnityEngine.Object.Destroy (GameObject.Find ("leftstand/left" + i));//左家
			}
			
			// 显示玩家的弃牌
			delPCard = GameObject.Find ("playercouch").transform.childCount;
			for (int i = 0; i < delPCard; i++) {
				UnityEngine.Object.Destroy (GameObject.Find ("playercouch").transform.GetChild (i).gameObject); // 删除公用信息放置查的弃牌
			}
			for (int i = 0; i < pout.Count; i++) {
				// Each tile is named from PlayerCard.Pcount, which this class only ever
				// increments, so Find by that name reaches the new object and not one of the old
				// children still present until frame end. Depth is 30 minus the counter, so each
				// later tile is drawn beneath the earlier ones. Example: Pcount 5 gives depth 25.
				GameObject pcouch = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/Pcouch"));
				PlayerCard.Pcount++; // 上轮玩家的弃牌
				Debuger.Log ("=====Pcount====:" + PlayerCard.Pcount);
				pcouch.name = "Pcouch" + PlayerCard.Pcount;
				pcouch.transform.parent = GameObject.Find ("playercouch").transform;
				
				GameObject tab = GameObject.Find (pcouch.name);
				tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
				tab.transform.localScale = new Vector3 (34f, 48f, 1f);
				UISprite csprite = tab.GetComponent<UISprite> ();
				csprite.depth = 30 - PlayerCard.Pcount;
				csprite.spriteName = "T" + ((int)pout [i]).ToString ();
				csprite.MakePixelPerfect ();
			}
			// repositionNow makes the grid lay out the new children again on its next update.
			GameObject.Find ("playercouch").GetComponent<UIGrid> ().repositionNow = true;
			
			// 显示右家弃牌
			delRCard = GameObject.Find ("rightcouch").transform.childCount;
			for (int i = 0; i < delRCard; i++) {
				UnityEngine.Object.Destroy (GameObject.Find ("rightcouch").transform.GetChild (i).gameObject); // 删除公用信息放置查的弃牌
			}
			// Same rebuild for the right seat: R sprites, and depth of 30 minus PlayerCard.Rcount,
			// which falls with each tile.
			for (int i = 0; i < rout.Count; i++) {
				GameObject rcouch = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/Rcouch"));
				PlayerCard.Rcount++;
				rcouch.name = "Rcouch" + PlayerCard.Rcount;
				rcouch.transform.parent = GameObject.Find ("rightcouch").transform;

				GameObject tab = GameObject.Find (rcouch.name);
				tab.transform.localPosition = new Vector3 (0, 0, 0);
				tab.transform.localScale = new Vector3 (37f, 29f, 1f);			
				UISprite csprite = tab.GetComponent<UISprite> ();
				csprite.depth = 30 - PlayerCard.Rcount;
				csprite.spriteName = "R" + ((int)rout [i]).ToString ();
				csprite.MakePixelPerfect ();
			}
			GameObject.Find ("rightcouch").GetComponent<UIGrid> ().repositionNow = true;
			
			// 显示对家弃牌
			delTCard = GameObject.Find ("topcouch").transform.childCount;
			for (int i = 0; i < delTCard; i++) {
				UnityEngine.Object.Destroy (GameObject.Find ("topcouch").transform.GetChild (i).gameObject); // 删除公用信息放置查的弃牌
			}
			// The top seat's depth rises with PlayerCard.Tcount, so later tiles draw above earlier
			// ones. Its sprites use the T set, as the player's do.
			for (int i = 0; i < tout.Count; i++) {
				GameObject tcouch = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/Tcouch"));
				PlayerCard.Tcount++;
				tcouch.name = "Tcouch" + PlayerCard.Tcount;
				tcouch.transform.parent = GameObject.Find ("topcouch").transform;
				
				GameObject tab = GameObject.Find (tcouch.name);
				tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
				tab.transform.localScale = new Vector3 (34f, 48f, 1f);
				UISprite csprite = tab.GetComponent<UISprite> ();
				csprite.depth = PlayerCard.Tcount;
				csprite.spriteName = "T" + ((int)tout [i]).ToString ();
				csprite.MakePixelPerfect ();
			}
			GameObject.Find ("topcouch").GetComponent<UIGrid> ().repositionNow = true;
			
			// 显示左家弃牌
			delLCard = GameObject.Find ("leftcouch").transform.childCount;
			for (int i = 0; i < delLCard; i++) {
				UnityEngine.Object.Destroy (GameObject.Find ("leftcouch").transform.GetChild (i).gameObject); // 删除公用信息放置查的弃牌
			}
			// Left discards use the L set and a rising depth, like the top seat.
			for (int i = 0; i < lout.Count; i++) {
				GameObject lcouch = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/Lcouch"));
				PlayerCard.Lcount++;
				lcouch.name = "Lcouch" + PlayerCard.Lcount;
				lcouch.transform.parent = GameObject.Find ("leftcouch").transform;
				
				GameObject tab = GameObject.Find (lcouch.name);
				tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
				tab.transform.localScale = new Vector3 (37f, 29f, 1f);
				UISprite csprite = tab.GetComponent<UISprite> ();
				csprite.depth = PlayerCard.Lcount;
				csprite.spriteName = "L" + ((int)lout [i]).ToString ();
				csprite.MakePixelPerfect ();
			}
			GameObject.Find ("leftcouch").GetComponent<UIGrid> ().repositionNow = true;
			
			// 以下是为自己碰杠显示做准备
			oldPeng = GameObject.Find ("Majiang/player").transform.childCount - 1; // 玩家上轮碰区字段
			oPPArr = new ArrayList ();
         
			for (int i = 0; i <= oldPeng; i++) {          
				string pengName = GameObject.Find ("Majiang/player").transform.GetChild (i).gameObject.name;
				if (!pengName.Equals ("playerstand")) {
					int paiIndex = System.Int32.Parse (pengName.Substring (5));
					oPPArr.Add (paiIndex);
					Debuger.Log (".........................................................4" + paiIndex);
				}
			}
			// Each peng reuses an existing object with the same id, if one is still listed in
			// oPPArr, restyling its four sprites with the Pe image and hiding the fourth.
			// Otherwise it instantiates pengP. Removing the matched entry stops a second meld of
			// the same id, or a later list, from taking the same object again.
			for (int i = 0; i < pPeng.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oPPArr.Count; j++) {
					if ((int)pPeng [i] == (int)oPPArr [j]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/player/pengP" + oPPArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							psprite.spriteName = "Pe" + ((int)pPeng [i]).ToString ();
							psprite.MakePixelPerfect ();
							if (k == 3) {
								psprite.enabled = false;
							}
						}
						reused = true;
						oPPArr.RemoveAt (j);
						break;
					}
				}
				if (!reused) {                               
					// The new object is found again by its name, so this relies on no other active
					// object already having pengP plus the same id.
					GameObject gang = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/pengP"));
					gang.name = "pengP" + ((int)pPeng [i]).ToString ();
					gang.transform.parent = GameObject.Find ("Majiang/player").transform;
					
					GameObject tab = GameObject.Find (gang.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						psprite.spriteName = "Pe" + ((int)pPeng [i]).ToString ();
						psprite.MakePixelPerfect ();
						if (k == 3) {
							psprite.enabled = false;
						}
					}
				}
			Debuger.Log("===================pPeng=========================");
			}
			GameObject.Find("Majiang/player").GetComponent<UITable>().repositionNow = true;
			// oPPArr is shared by all five passes. An object that held a peng in the last redraw
			// is picked up here when that tile is now a gang, and its fourth sprite is switched
			// on. On a newly created object, the fourth sprite keeps whatever state the prefab
			// gives it.
			for (int i = 0; i < pGang.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oPPArr.Count; j++) {
					if ((int)oPPArr [j] == (int)pGang [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/player/pengP" + oPPArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							psprite.spriteName = "Pe" + ((int)pGang [i]).ToString ();
							psprite.MakePixelPerfect ();
							if (k == 3) {
								psprite.enabled = true;
							}
						}
						reused = true;
						oPPArr .RemoveAt(j);
						break;
					}
				}
				if (!reused) {
					GameObject gang = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/pengP"));
					gang.name = "pengP" + ((int)pGang [i]).ToString ();
					gang.transform.parent = GameObject.Find ("Majiang/player").transform;
					
					GameObject tab = GameObject.Find (gang.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						psprite.spriteName = "Pe" + ((int)pGang [i]).ToString ();
						psprite.MakePixelPerfect ();
					}
				}
			}
			Debuger.Log("----------------oPPArr:" + oPPArr.Count + "====pGang====" + pGang.Count);
			// Dgang swaps the fourth sprite to playerG and moves it to (72, 6.5, -1). This pass
			// does not set that sprite's enabled state.
			for (int i = 0; i < pDgang.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oPPArr.Count; j++) {
					if ((int)oPPArr [j] == (int)pDgang [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/player/pengP" + oPPArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							if (k == 3) {
								psprite.spriteName = "playerG";
								psprite.transform.localPosition = new Vector3 (72f, 6.5f, -1f);
							} else {
								psprite.spriteName = "Pe" + ((int)pDgang [i]).ToString ();
							}
							psprite.MakePixelPerfect ();
						}
						reused = true;
						oPPArr.RemoveAt (j);
						break;
					}
				}
				if (!reused) {
					GameObject gang = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/pengP"));
					gang.name = "pengP" + ((int)pDgang [i]).ToString ();
					gang.transform.parent = GameObject.Find ("Majiang/player").transform;
					
					GameObject tab = GameObject.Find (gang.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						if (k == 3) {
							psprite.spriteName = "playerG";
							psprite.transform.localPosition = new Vector3 (72f, 6.5f, -1f);
						} else {
							psprite.spriteName = "Pe" + ((int)pDgang [i]).ToString ();
						}
						psprite.MakePixelPerfect ();
					}
				}
			}
			Debuger.Log("----------------oPPArr:" + oPPArr.Count + "====pDgang====" + pDgang.Count);
			// Drawn exactly like the Gang pass, including switching the fourth sprite on when an
			// object is reused.
			for (int i = 0; i < pTgang.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oPPArr.Count; j++) {
					if ((int)oPPArr [j] == (int)pTgang [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/player/pengP" + oPPArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							psprite.spriteName = "Pe" + ((int)pTgang [i]).ToString ();
							if (k == 3) {
								psprite.enabled = true;
							}
							psprite.MakePixelPerfect ();
						}
						reused = true;
						oPPArr .RemoveAt(j);
						break;
					}
				}
				if (!reused) {
					GameObject gang = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/pengP"));
					gang.name = "pengP" + ((int)pTgang [i]).ToString ();
					gang.transform.parent = GameObject.Find ("Majiang/player").transform;
					
					GameObject tab = GameObject.Find (gang.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						psprite.spriteName = "Pe" + ((int)pTgang [i]).ToString ();
						psprite.MakePixelPerfect ();
					}
				}
			}
			Debuger.Log("----------------oPPArr:" + oPPArr.Count + "====pTgang====" + pTgang.Count);
			// Drawn exactly like the Dgang pass, with playerG moved to the same offset.
			for (int i = 0; i < pNgang.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oPPArr.Count; j++) {
					if ((int)oPPArr [j] == (int)pNgang [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/player/pengP" + oPPArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							if (k == 3) {
								psprite.spriteName = "playerG";
								psprite.transform.localPosition = new Vector3 (72f, 6.5f, -1f);
							} else {
								psprite.spriteName = "Pe" + ((int)pNgang [i]).ToString ();
							}
							psprite.MakePixelPerfect ();
						}
						reused = true;
						oPPArr .RemoveAt(j);
						break;
					}
				}
				if (!reused) {
					GameObject gang = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/pengP"));
					gang.name = "pengP" + ((int)pNgang [i]).ToString ();
					gang.transform.parent = GameObject.Find ("Majiang/player").transform;
					
					GameObject tab = GameObject.Find (gang.name);
					 
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						if (k == 3) {
							psprite.spriteName = "playerG";
							psprite.transform.localPosition = new Vector3 (72f, 6.5f, -1f);
						} else {
							psprite.spriteName = "Pe" + ((int)pNgang [i]).ToString ();
						}
						psprite.MakePixelPerfect ();
					}
				}
			}
			// Ids still left in oPPArr after the five passes matched none of this redraw's lists.
			// Their objects stay in the container unchanged.
			GameObject.Find("Majiang/player").GetComponent<UITable>().repositionNow = true;
			
			// 以下是为右家碰杠显示做准备
			oldRpeng =GameObject.Find ("Majiang/right").transform.childCount - 1; // child 孩子区域（右家碰区）的个数
			oRArr = new ArrayList ();
			for (int i = 0; i <= oldRpeng; i++) {
				string pengName = GameObject.Find ("Majiang/right").transform.GetChild (i).gameObject.name;
				if (!pengName.Equals ("rightstand")) {
					int paiIndex = System.Int32.Parse (pengName.Substring (5));
					oRArr.Add (paiIndex);
					Debuger.Log("=========================rPengName:" + pengName + " pai:" + paiIndex);
				}
			}
			for (int i = 0; i < rPeng.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oRArr.Count; j++) {
					if ((int)oRArr [j] == (int)rPeng [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/right/pengR" + oRArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							psprite.spriteName = "R" + (int)rPeng [i];
							psprite.MakePixelPerfect ();
							if (k < 3) {
								psprite.depth = -(int)rPeng [i] - k;
							}
							if (k == 3) {
								psprite.enabled = false;
							}
						}
						reused = true;
						oRArr.RemoveAt (j);
						break;
					}
				}
				if (!reused) {
					GameObject peng = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/pengR"));
					peng.name = "pengR" + (int)rPeng [i];
					peng.transform.parent = GameObject.Find ("Majiang/right").transform;
					
					GameObject tab = GameObject.Find (peng.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						psprite.spriteName = "R" + (int)rPeng [i];
						
						if (k < 3) {
							psprite.depth = -(int)rPeng [i] - k;
						}
						psprite.MakePixelPerfect ();
						if (k == 3) {
							psprite.enabled = false;
						}
					}
				}
			}
			GameObject.Find("Majiang/right").GetComponent<UITable>().repositionNow = true;	
			Debuger.Log("----------------oRArr:" + oRArr.Count + "====rPeng====" + rPeng.Count);
			// Reuse switches the fourth sprite on. No pass in this section sets the fourth
			// sprite's depth.
			for (int i = 0; i < rGang.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oRArr.Count; j++) {
					if ((int)oRArr [j] == (int)rGang [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/right/pengR" + oRArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							psprite.spriteName = "R" + (int)rGang [i];
							if (k < 3) {
								psprite.depth = -(int)rGang [i] - k;
							}
							if (k == 3) {
								psprite.enabled = true;
							}
							psprite.MakePixelPerfect ();
						}
						reused = true;
						oRArr .RemoveAt(j);
						break;
					}
				}
				if (!reused) {
					GameObject peng = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/pengR"));
					peng.name = "pengR" + (int)rGang [i];
					peng.transform.parent = GameObject.Find ("Majiang/right").transform;
					
					GameObject tab = GameObject.Find (peng.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						psprite.spriteName = "R" + (int)rGang [i];
						if (k < 3) {
							psprite.depth = -(int)rGang [i] - k;
						}
						psprite.MakePixelPerfect ();
					}
				}
			}
			Debuger.Log("----------------oRArr:" + oRArr.Count + "====rGang====" + rGang.Count);
			// As on the player seat, this pass leaves the fourth sprite's enabled state unchanged
			// when an object is reused.
			for (int i = 0; i < rDgang.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oRArr.Count; j++) {
					if ((int)oRArr [j] == (int)rDgang [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/right/pengR" + oRArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							if (k == 3) {
								// The rDgang and rNgang variants for the right seat use sprite
								// "ltG" for the fourth tile. The first three keep the tile face
								// and depth.
								psprite.spriteName = "ltG";
							} else {
								psprite.spriteName = "R" + (int)rDgang [i];
							}
							if (k < 3) {
								psprite.depth = -(int)rDgang [i] - k;
							}
							psprite.MakePixelPerfect ();
						}
						reused = true;
						oRArr.RemoveAt (j);
						break;
					}
				}
				if (!reused) {
					GameObject peng = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/pengR"));
					peng.name = "pengR" + (int)rDgang [i];
					peng.transform.parent = GameObject.Find ("Majiang/right").transform;
					
					GameObject tab = GameObject.Find (peng.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						if (k < 3) {
							psprite.depth = -(int)rDgang [i] - k;
						}
						if (k == 3) {
							psprite.spriteName = "ltG";
						} else {
							psprite.spriteName = "R" + (int)rDgang [i];
						}
						psprite.MakePixelPerfect ();
					}
				}
			}
			Debuger.Log("----------------oRArr:" + oRArr.Count + "====rDgang====" + rDgang.Count);
			for (int i = 0; i < rTgang.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oRArr.Count; j++) {
					if ((int)oRArr [j] == (int)rTgang [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/right/pengR" + oRArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							psprite.spriteName = "R" + (int)rTgang [i];
							if (k < 3) {
								psprite.depth = -(int)rTgang [i] - k;
							}
							if (k == 3) {
								psprite.enabled = true;
							}
							psprite.MakePixelPerfect ();
						}
						reused = true;
						oRArr.RemoveAt (j);
						break;
					}
				}
				if (!reused) {
					GameObject peng = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/pengR"));
					peng.name = "pengR" + (int)rTgang [i];
					peng.transform.parent = GameObject.Find ("Majiang/right").transform;
					
					GameObject tab = GameObject.Find (peng.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						psprite.spriteName = "R" + (int)rTgang [i];
						if (k < 3) {
							psprite.depth = -(int)rTgang [i] - k;
						}
						psprite.MakePixelPerfect ();
					}
				}
			}
			Debuger.Log("----------------oRArr:" + oRArr.Count + "====rTgang====" + rTgang.Count);
			for (int i = 0; i < rNgang.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oRArr.Count; j++) {
					if ((int)oRArr [j] == (int)rNgang [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/right/pengR" + oRArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							if (k == 3) {
								psprite.spriteName = "ltG";
							} else {
								psprite.spriteName = "R" + (int)rNgang [i];
							}
							if (k < 3) {
								psprite.depth = -(int)rNgang [i] - k;
							}
							psprite.MakePixelPerfect ();
						}
						reused = true;
						oRArr .RemoveAt(j);
						break;
					}
				}
				if (!reused) {
					GameObject peng = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/pengR"));
					peng.name = "pengR" + (int)rNgang [i];
					peng.transform.parent = GameObject.Find ("Majiang/right").transform;
					
					GameObject tab = GameObject.Find (peng.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						psprite.spriteName = "R" + (int)rNgang [i];
						if (k < 3) {
							psprite.depth = -(int)rNgang [i] - k;
						}
						if(k==3){
							psprite.spriteName="ltG";
						}
						psprite.MakePixelPerfect ();
					}
				}
			}
			GameObject.Find("Majiang/right").GetComponent<UITable>().repositionNow = true;
			// 以下是为对家碰杠显示做准备
			oldTpeng =GameObject.Find ("Majiang/top").transform.childCount - 1; // 对家碰区字段
			oTArr = new ArrayList ();
			for (int i = 0; i<= oldTpeng; i++) {
				string pengName = GameObject.Find ("Majiang/top").transform.GetChild (i).gameObject.name;
				if (!pengName.Equals ("topstand")) {
					int paiIndex = System.Int32.Parse (pengName.Substring (5));
					oTArr.Add (paiIndex);
					Debuger.Log("------------------------tCardname:" + pengName + " pai:" + paiIndex);
				}
			}
			for (int i = 0; i < tPeng.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oTArr.Count; j++) {
					if ((int)oTArr [j] == 50 - (int)tPeng [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/top/Tpeng" + oTArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							psprite.spriteName = "T" + (int)tPeng [i];
							psprite.MakePixelPerfect ();
							if (k == 3) {
								psprite.enabled = false;
							}
						}
						reused = true;
						oTArr.RemoveAt (j);
						break;
					}
				}
				if (!reused) {
					GameObject peng = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/Tpeng"));
					// Named with the converted id, so the parse in the next redraw finds this
					// object again.
					peng.name = "Tpeng" + (50 - (int)tPeng [i]);
					peng.transform.parent = GameObject.Find ("Majiang/top").transform;
					
					GameObject tab = GameObject.Find(peng.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						psprite.spriteName = "T" + (int)tPeng [i];
						psprite.MakePixelPerfect ();
						if (k == 3) {
							psprite.enabled = false;
						}
					}
				}
			}
			Debuger.Log("=======================================oTArr: "+oTArr.Count+"===tPeng:"+tPeng.Count);
			// Top gangs show four T faces, and reuse switches the fourth one on.
			for (int i = 0; i < tGang.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oTArr.Count; j++) {
					if ((int)oTArr [j] == 50 - (int)tGang [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/top/Tpeng" + oTArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							psprite.spriteName = "T" + (int)tGang [i];
							if (k == 3) {
								psprite.enabled = true;
							}
							psprite.MakePixelPerfect ();
						}
						reused = true;
						oTArr .RemoveAt(j);
						break;
					}
				}
				if (!reused) {
					GameObject peng = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/Tpeng"));
					peng.name = "Tpeng" + (50 - (int)tGang [i]);
					peng.transform.parent = GameObject.Find ("Majiang/top").transform;
					
					GameObject tab = GameObject.Find (peng.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						psprite.spriteName = "T" + (int)tGang [i];
						psprite.MakePixelPerfect ();
					}
				}
			}
			Debuger.Log("=======================================oTArr: "+oTArr.Count+"===tGang:"+tGang.Count);
			// topG fills the fourth slot. Reuse leaves that sprite's enabled state as it was.
			for (int i = 0; i < tDgang.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oTArr.Count; j++) {
					if ((int)oTArr [j] == 50 - (int)tDgang [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/top/Tpeng" + oTArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							if (k == 3) {
								psprite.spriteName = "topG";
							} else {
								psprite.spriteName = "T" + (int)tDgang [i];
							}
							psprite.MakePixelPerfect ();
						}
						reused = true;
						oTArr.RemoveAt (j);
						break;
					}
				}
				if (!reused) {
					GameObject peng = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/Tpeng"));
					peng.name = "Tpeng" + (50 - (int)tDgang [i]);
					peng.transform.parent = GameObject.Find ("Majiang/top").transform;
					
					GameObject tab = GameObject.Find (peng.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						psprite.spriteName = "T" + (int)tDgang [i];
						if (k == 3) {
							psprite.spriteName = "topG";
						}
						psprite.MakePixelPerfect ();
					}
				}
			}
			Debuger.Log("=======================================oTArr: "+oTArr.Count+"===tDgang:"+tDgang.Count);
			// Drawn like the top Gang pass.
			for (int i = 0; i < tTgang.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oTArr.Count; j++) {
					if ((int)oTArr [j] == 50 - (int)tTgang [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/top/Tpeng" + oTArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							psprite.spriteName = "T" + (int)tTgang [i];
							if (k == 3) {
								psprite.enabled = true;
							}
							psprite.MakePixelPerfect ();
						}
						reused = true;
						oTArr.RemoveAt (j);
						break;
					}
				}
				if (!reused) {
					GameObject peng = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/Tpeng"));
					peng.name = "Tpeng" + (50 - (int)tTgang [i]);
					peng.transform.parent = GameObject.Find ("Majiang/top").transform;
					
					GameObject tab = GameObject.Find (peng.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						psprite.spriteName = "T" + (int)tTgang [i];
						psprite.MakePixelPerfect ();
					}
				}
			}
			// Unlike tDgang, reuse here also switches the fourth sprite on.
			for (int i = 0; i < tNgang.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oTArr.Count; j++) {
					if ((int)oTArr [j] == 50 - (int)tNgang [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/top/Tpeng" + oTArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							psprite.spriteName = "T" + (int)tNgang [i];
							if (k == 3) {
								psprite.enabled = true;
								// This tNgang case sets the fourth sprite to "topG" after the
								// face, and the last assignment is the one that applies.
								psprite.spriteName = "topG";
							}
							psprite.MakePixelPerfect ();
						}
						reused = true;
						oTArr .RemoveAt(j);
						break;
					}
				}
				if (!reused) {
					GameObject peng = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/Tpeng"));
					peng.name = "Tpeng" + (50 - (int)tNgang [i]);
					peng.transform.parent = GameObject.Find ("Majiang/top").transform;
					
					GameObject tab = GameObject.Find (peng.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						psprite.spriteName = "T" + (int)tNgang [i];
						if (k == 3) {
							psprite.spriteName = "topG";
						}
						psprite.MakePixelPerfect ();
					}
				}
			}
			GameObject.Find("Majiang/top").GetComponent<UITable>().repositionNow = true;
			// 以下是为左家碰杠显示做准备
			oldLpeng =GameObject.Find ("Majiang/left").transform.childCount - 1; // 左家碰区字段
			oLArr = new ArrayList ();
			for (int i = 0; i<= oldLpeng; i++) {
				string pengName = GameObject.Find ("Majiang/left").transform.GetChild (i).gameObject.name;
				if (!pengName.Equals ("leftstand")) {
					int paiIndex = System.Int32.Parse (pengName.Substring (5));
					oLArr.Add (paiIndex);
				}
			}
			for (int i = 0; i < lPeng.Count; i++) {
				bool reused = false;
				for (int j = 0; j < oLArr.Count; j++) {
					if ((int)oLArr [j] == (int)lPeng [i]) {
						GameObject pengGameObj = GameObject.Find ("Majiang/left/AengL" + oLArr [j]);
						for (int k = 0; k < 4; k++) {
							UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite> () [k];
							psprite.spriteName = "L" + (int)lPeng [i];
							if (k < 3) {
								psprite.depth = -(int)lPeng [i] - k;
							}
							psprite.MakePixelPerfect ();
							if (k == 3) {
								psprite.enabled = false;
							}
						}
						reused = true;
						oLArr.RemoveAt (j);
						break;
					}
				}
				if (!reused) {
					GameObject peng = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Sc0005/AengL"));
					peng.name = "AengL" + (int)lPeng [i];
					peng.transform.parent = GameObject.Find ("Majiang/left").transform;
					
					GameObject tab = GameObject.Find (peng.name);
					tab.transform.localPosition = new Vector3 (0f, 0f, 0f);
					tab.transform.localScale = new Vector3 (1f, 1f, 1f);
					for (int k = 0; k < 4; k++) {
						UISprite psprite = tab.GetComponentsInChildren<UISprite> () [k];
						psprite.spriteName = "L" + (int)lPeng [i];
						if (k < 3) {
							psprite.depth = -(int)lPeng [i] - k;
						}
						if (k == 3) {
							psprite.enabled = false;
						}
						psprite.MakePixelPerfect ();
					}
				}
			}
            // Reuse switches the fourth sprite on and keeps the L face on it.
            for (int i = 0; i < lGang.Count; i++)
            {
                bool reused = false;
                for (int j = 0; j < oLArr.Count; j++)
                {
                    if ((int)oLArr[j] == (int)lGang[i])
                    {
                        GameObject pengGameObj = GameObject.Find("Majiang/left/AengL" + oLArr[j]);
                        for (int k = 0; k < 4; k++)
                        {
                            UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite>()[k];
                            psprite.spriteName = "L" + (int)lGang[i];
                            if (k < 3)
                            {
                                psprite.depth = -(int)lGang[i] - k;
                            }
                            if (k == 3)
                            {
                                psprite.enabled = true;
                            }
                            psprite.MakePixelPerfect();
                        }
                        reused = true;
                        oLArr.RemoveAt(j);
                        break;
                    }
                }
                if (!reused)
                {
                    GameObject peng = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Sc0005/AengL"));
                    peng.name = "AengL" + (int)lGang[i];
                    peng.transform.parent = GameObject.Find("Majiang/left").transform;
                    GameObject tab = GameObject.Find(peng.name);
                    tab.transform.localPosition = new Vector3(0f, 0f, 0f);
                    tab.transform.localScale = new Vector3(1f, 1f, 1f);
                    for (int k = 0; k < 4; k++)
                    {
                        UISprite psprite = tab.GetComponentsInChildren<UISprite>()[k];
                        psprite.spriteName = "L" + (int)lGang[i];
                        if (k < 3)
                        {
                            psprite.depth = -(int)lGang[i] - k;
                        }
                        psprite.MakePixelPerfect();
                    }
                }
            }
            // Reuse switches the fourth sprite on and gives it ltG.
            for (int i = 0; i < lDgang.Count; i++)
            {
                bool reused = false;
                for (int j = 0; j < oLArr.Count; j++)
                {
                    if ((int)oLArr[j] == (int)lDgang[i])
                    {
                        GameObject pengGameObj = GameObject.Find("Majiang/left/AengL" + oLArr[j]);
                        for (int k = 0; k < 4; k++)
                        {
                            UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite>()[k];
                            if (k == 3)
                            {
                                psprite.enabled = true;
                                psprite.spriteName = "ltG";
                            }
                            else
                            {
                                psprite.spriteName = "L" + (int)lDgang[i];
                            }
                            if (k < 3)
                            {
                                psprite.depth = -(int)lDgang[i] - k;
                            }
                            psprite.MakePixelPerfect();
                        }
                        reused = true;
                        oLArr.RemoveAt(j);
                        break;
                    }
                }
                if (!reused)
                {
                    GameObject peng = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Sc0005/AengL"));
                    peng.name = "AengL" + (int)lDgang[i];
                    peng.transform.parent = GameObject.Find("Majiang/left").transform;
                    GameObject tab = GameObject.Find(peng.name);
                    tab.transform.localPosition = new Vector3(0f, 0f, 0f);
                    tab.transform.localScale = new Vector3(1f, 1f, 1f);
                    for (int k = 0; k < 4; k++)
                    {
                        UISprite psprite = tab.GetComponentsInChildren<UISprite>()[k];
                        psprite.spriteName = "L" + (int)lDgang[i];
                        if (k < 3)
                        {
                            psprite.depth = -(int)lDgang[i] - k;
                        }
                        if (k == 3)
                        {
                            psprite.spriteName = "ltG";
                        }
                        psprite.MakePixelPerfect();
                    }
                }
            }
            for (int i = 0; i < lTgang.Count; i++)
            {
                bool reused = false;
                for (int j = 0; j < oLArr.Count; j++)
                {
                    if ((int)oLArr[j] == (int)lTgang[i])
                    {
                        GameObject pengGameObj = GameObject.Find("Majiang/left/AengL" + oLArr[j]);
                        for (int k = 0; k < 4; k++)
                        {
                            UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite>()[k];
                            psprite.spriteName = "L" + (int)lTgang[i];
                            if (k == 3)
                            {
                                psprite.enabled = true;
                            }
                            if (k < 3)
                            {
                                psprite.depth = -(int)lTgang[i] - k;
                            }
                            psprite.MakePixelPerfect();
                        }
                        reused = true;
                        oLArr.RemoveAt(j);
                        break;
                    }
                }
                if (!reused)
                {
                    GameObject peng = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Sc0005/AengL"));
                    peng.name = "AengL" + (int)lTgang[i];
                    peng.transform.parent = GameObject.Find("Majiang/left").transform;
                    GameObject tab = GameObject.Find(peng.name);
                    tab.transform.localPosition = new Vector3(0f, 0f, 0f);
                    tab.transform.localScale = new Vector3(1f, 1f, 1f);
                    for (int k = 0; k < 4; k++)
                    {
                        UISprite psprite = tab.GetComponentsInChildren<UISprite>()[k];
                        psprite.spriteName = "L" + (int)lTgang[i];
                        if (k < 3)
                        {
                            psprite.depth = -(int)lTgang[i] - k;
                        }
                        psprite.MakePixelPerfect();
                    }
                }
            }
            // Reuse sets ltG but leaves the fourth sprite's enabled state unchanged, unlike
            // lDgang.
            for (int i = 0; i < lNgang.Count; i++)
            {
                bool reused = false;
                for (int j = 0; j < oLArr.Count; j++)
                {
                    if ((int)oLArr[j] == (int)lNgang[i])
                    {
                        GameObject pengGameObj = GameObject.Find("Majiang/left/AengL" + oLArr[j]);
                        for (int k = 0; k < 4; k++)
                        {
                            UISprite psprite = pengGameObj.GetComponentsInChildren<UISprite>()[k];
                            psprite.spriteName = "L" + (int)lNgang[i];
                            if (k == 3) {
                                psprite.spriteName = "ltG";
                            }
                            if (k < 3)
                            {
                                psprite.depth = -(int)lNgang[i] - k;
                            }
                            psprite.MakePixelPerfect();
                        }
                        reused = true;
                        oLArr.RemoveAt(j);
                        break;
                    }
                }
                if (!reused)
                {
                    GameObject peng = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Sc0005/AengL"));
                    peng.name = "AengL" + (int)lNgang[i];
                    peng.transform.parent = GameObject.Find("Majiang/left").transform;
                    GameObject tab = GameObject.Find(peng.name);
                    tab.transform.localPosition = new Vector3(0f, 0f, 0f);
                    tab.transform.localScale = new Vector3(1f, 1f, 1f);
                    for (int k = 0; k < 4; k++)
                    {
                        UISprite psprite = tab.GetComponentsInChildren<UISprite>()[k];
                        psprite.spriteName = "L" + (int)lNgang[i];
                        if (k < 3)
                        {
                            psprite.depth = -(int)lNgang[i] - k;
                        }
                        if (k == 3)
                        {
                            psprite.spriteName = "ltG";
                        }
                        psprite.MakePixelPerfect();
                    }
                }
            }
			// countL counts every left meld, and the left container moves up 14 units per meld
			// from y = 165. Example: three melds give y = 207. No other seat's meld container is
			// moved this way.
			PlayerCard.countL = lPeng.Count + lGang.Count + lDgang.Count + lTgang.Count + lNgang.Count;
			GameObject.Find ("Majiang/left").transform.localPosition = new Vector3 (-330f, 165f + PlayerCard.countL * 14f, 0f);
			
			GameObject.Find("Majiang/left").GetComponent<UITable>().repositionNow = true;
		
			if (SceneSet.mj.actor == 1 && SceneSet.mj.action == 1) {
				// Puts the drawn tile back into stand, after the sorted tiles, so that stand again
				// holds the full hand once the redraw ends. This happens whether or not the
				// earlier loop found a copy to remove.
				PlayerCard.stand.Add (SceneSet.mj.cardId);
			}

			// 控制所有按钮的状态
			if (SceneSet.mj.nextActor == 1) {
				// Scans the player's offered actions in order. Any value from 2 to 98 sets
				// isZdTuog; 5 clears CardClick.ischu and 2 sets it, so whichever comes later wins.
				// Example: [2, 5] leaves ischu false and [5, 2] leaves it true, while [1] or [99]
				// changes nothing. For any other next seat, ischu keeps its earlier value.
				for (int i = 0; i < SceneSet.mj.nextActions.Count; i++) {
					if ((int)SceneSet.mj.nextActions [i] > 1 && (int)SceneSet.mj.nextActions [i] < 99) {
						PlayerCard.isZdTuog = true;
					}
					if ((int)SceneSet.mj.nextActions [i] == 5) {
						CardClick.ischu = false;
					}
					if ((int)SceneSet.mj.nextActions [i] == 2) {
						CardClick.ischu = true;
					}
				}
			}
			// Both flags are set at the end of every redraw. closeLoading then hides the panel and
			// stops the dot animation.
			SceneSet.istg = true;
			SceneSet.overShow = true;
            Debuger.Log(SceneSet.istg + "    " + PlayerCard.isZdTuog);
			closeLoading ();
			Debuger.Log ("==============" + loading.activeSelf);
		}
		
		/// <summary>
		/// One-shot request, raised by other code, that Update turns into openLoading on the next
		/// frame.
		/// </summary>
		public static bool isDrak = false;
		/// <summary>
		/// Static, so the dot position carries over between openings and between scenes, since
		/// Start does not reset it.
		/// </summary>
		private static int dotNum = 0;
		/// <summary>
		/// Update's counter of frames divisible by 20. It triggers cardShow at 2 and then returns
		/// to 0.
		/// </summary>
		public static int waitTime;
		/// <summary>
		/// Shows dotNum dots, then advances dotNum, wrapping from 3 back to 0. Example: successive
		/// calls show 0, 1, 2, 3, then 0 dots again.
		/// </summary>
		void loadingShow ()
		{
			if (dotNum == 0) {
				dot1.SetActive (false);
				dot2.SetActive (false);
				dot3.SetActive (false);
			} else if (dotNum == 1) {
				dot1.SetActive (true);
				dot2.SetActive (false);
				dot3.SetActive (false);
			} else if (dotNum == 2) {
				dot1.SetActive (true);
				dot2.SetActive (true);
				dot3.SetActive (false);
			} else if (dotNum == 3) {
				dot1.SetActive (true);
				dot2.SetActive (true);
				dot3.SetActive (true);
			}
			dotNum++;
			if (dotNum == 4) {
				dotNum = 0;
			}
		}
		
		/// <summary>
		/// CancelInvoke by name stops every pending loadingShow call on this component, including
		/// extra ones from repeated openLoading calls. The dots stay as the last call left them.
		/// </summary>
		void closeLoading ()
		{
			loading.SetActive (false);
			CancelInvoke ("loadingShow");
			Debuger.Log ("=========================456");
		}
		
		/// <summary>
		/// Starts the dot animation at once and then repeats it every 0.5 seconds. Each call adds
		/// another repeating invoke, so opening twice without closing advances the dots twice per
		/// period.
		/// </summary>
		void openLoading ()
		{
			loading.SetActive (true);
			InvokeRepeating ("loadingShow", 0.0f, 0.5F);
			Debuger.Log ("=========================123");
		}
	}
}
