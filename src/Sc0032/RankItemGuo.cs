/*
 * Shows a leaderboard for one ranking category at a time. The static type holds the category code
 * sent to the server. Start and each menu handler set type, clear the rendered rows, start a fresh
 * rankPlayerList, reset the drag panel and call GetRankData. The request callback fills the list
 * captured at request time and raises isHasRankData. Update then calls addPlayerItem, which
 * rebuilds one row prefab per entry under Ranks. Escape or OnGoHome load scene Sc0003.
 */
namespace Lantatix.Sc0032 {
using UnityEngine;
using Pomelo.DotNetClient;
using SimpleJson;
using LitJson;
using System.Collections.Generic;
using Lantatix.Model;
using Lantatix.Utils;

public class RankItemGuo : MonoBehaviour
{
		private PomeloClient pclient; 
		/// <summary>
		/// Being static, the value outlives this component, which is why Start sets it back to 1.
		/// </summary>
		private static int type=1;//1连庄赢墩排行榜	2玩牌回合数排行榜   3礼物赢取排行榜  4玩吧币排行榜	5盈利排行榜  15总用豆数排行榜
		
		private GameObject panelDarg;
		private GameObject ranks;
		/// <summary>
		/// Raised by the GetRankData callback; Update clears it and renders the rows once.
		/// </summary>
		private bool isHasRankData;
		private List<Rank> rankPlayerList;

		// Use this for initialization
		void Start ()
		{	
				// 进行设置音量
				UIButtonSound[] btnSounds = GameObject.Find ("Anchor").GetComponentsInChildren<UIButtonSound> ();
				
				for (int i =0; i<btnSounds.Length; i++) {			
						btnSounds [i].volume = PlayerPrefs.GetFloat ("soundValue");
						if (PlayerPrefs.GetInt ("sound") == 1) {
								btnSounds [i].enabled = false;
						} else {
								btnSounds [i].enabled = true;
						}
				}
				panelDarg = GameObject.Find ("Panel_Darg");
				ranks = GameObject.Find ("Ranks");
				// Without this reset, a revisit to the screen would request the category chosen
				// last time.
				type = 1;
				rankPlayerList = new List<Rank>();
				// Clip values scale with the screen; on 794x438 they are used as written, and on
				// 1588x876 each doubles.
				panelDarg.GetComponent<UIPanel> ().clipRange = new Vector4 (0, -20000*Screen.height/438f, 800000*Screen.width/794f, 250000*Screen.height/438f);
				// Dragging stays off until addPlayerItem finds more than five rows.
				panelDarg.GetComponent<UIDraggablePanel> ().enabled = false;
				//获取玩家的排行数据
				GetRankData ();

		}
	
		// Update is called once per frame
		void Update ()
		{
				if (isHasRankData) {
						isHasRankData = false;
						addPlayerItem ();
				}
				// 回退
				if (Input.GetKeyDown (KeyCode.Escape)) {
						Application.LoadLevel ("Sc0003");
			 
				}
				
				// Forces a garbage collection on every second frame.
				if ( Time.frameCount % 2 == 0) {
					System.GC.Collect();
				}

		
		}
		// 返回大厅
		private void OnGoHome ()
		{
				Application.LoadLevel ("Sc0003");
		}
		
		
		//菜单按钮
		// 连庄
		private void OnMenuLianzhuang ()
		{
				type = 1;//1连庄赢墩排行榜	2玩牌回合数排行榜   3礼物赢取排行榜  4玩吧币排行榜	5盈利排行榜  15总用豆数排行榜
				// 移除界面上的排行榜玩家列表
				if (ranks.transform.childCount > 0) {
						// Destroy takes effect at the end of the frame, so childCount does not
						// shrink inside this loop and every index stays valid.
						for (int i = 0; i < ranks.transform.childCount; i++) {
								Destroy (ranks.transform.GetChild (i).gameObject);
						}
				}

				// A new list instance makes replies still in flight for the previous category fail
				// the identity check in GetRankData.
				rankPlayerList = new List<Rank>();
				panelDarg.GetComponent<UIDraggablePanel> ().enabled = false;
				// Moves the panel back to its starting position so the new list is not shown
				// scrolled.
				panelDarg.transform.localPosition = new Vector3(0, 0, 0);
				panelDarg.GetComponent<UIPanel> ().clipRange = new Vector4(0, -20000*Screen.height/438f, 800000*Screen.width/794f, 250000*Screen.height/438f);
				//获取连庄排行榜玩家数据
				GetRankData ();		
		}
		
		// 参与--
		private void OnMenuCanyu ()
		{
				// Same reset-and-request steps as OnMenuLianzhuang, with category code 2.
				type = 2;//1连庄赢墩排行榜	2玩牌回合数排行榜   3礼物赢取排行榜  4玩吧币排行榜	5盈利排行榜  15总用豆数排行榜
				// 移除界面上的排行榜玩家列表
				if (ranks.transform.childCount > 0) {
						for (int i = 0; i < ranks.transform.childCount; i++) {
								Destroy (ranks.transform.GetChild (i).gameObject);
						}
				}

				rankPlayerList = new List<Rank>();
				panelDarg.GetComponent<UIDraggablePanel> ().enabled = false;
				panelDarg.transform.localPosition = new Vector3(0, 0, 0);
				panelDarg.GetComponent<UIPanel> ().clipRange = new Vector4(0, -20000*Screen.height/438f, 800000*Screen.width/794f, 250000*Screen.height/438f);
				//获取排行榜玩家数据
				GetRankData ();		
		}
		// 受礼
		private void OnMenuShouli ()
		{
				// Same steps with category code 3.
				type = 3;//1连庄赢墩排行榜	2玩牌回合数排行榜   3礼物赢取排行榜  4玩吧币排行榜	5盈利排行榜  15总用豆数排行榜
				// 移除界面上的排行榜玩家列表
				if (ranks.transform.childCount > 0) {
						for (int i = 0; i < ranks.transform.childCount; i++) {
								Destroy (ranks.transform.GetChild (i).gameObject);
						}
				}

				rankPlayerList = new List<Rank>();
				panelDarg.GetComponent<UIDraggablePanel> ().enabled = false;
				panelDarg.transform.localPosition = new Vector3(0, 0, 0);
				panelDarg.GetComponent<UIPanel> ().clipRange = new Vector4(0, -20000*Screen.height/438f, 800000*Screen.width/794f, 250000*Screen.height/438f);
				//获取排行榜玩家数据

				GetRankData ();		
		}
		
		// 挖宝
		private void OnMenuWabao ()
		{
				// Same steps with category code 4.
				type = 4;//1连庄赢墩排行榜	2玩牌回合数排行榜   3礼物赢取排行榜  4玩吧币排行榜	5盈利排行榜  15总用豆数排行榜
				// 移除界面上的排行榜玩家列表
				if (ranks.transform.childCount > 0) {
						for (int i = 0; i < ranks.transform.childCount; i++) {
								Destroy (ranks.transform.GetChild (i).gameObject);
						}
				}

				rankPlayerList = new List<Rank>();
				panelDarg.GetComponent<UIDraggablePanel> ().enabled = false;
				panelDarg.transform.localPosition = new Vector3(0, 0, 0);
				panelDarg.GetComponent<UIPanel> ().clipRange = new Vector4(0, -20000*Screen.height/438f, 800000*Screen.width/794f, 250000*Screen.height/438f);
				//获取排行榜玩家数据
				GetRankData ();		
		}
		
		// 常用墩
		private void OnMenuUseScore ()
		{
				// Same steps with category code 15.
				type = 15;//1连庄赢墩排行榜	2玩牌回合数排行榜   3礼物赢取排行榜  4玩吧币排行榜	5盈利排行榜  15总用豆数排行榜
				// 移除界面上的排行榜玩家列表
				if (ranks.transform.childCount > 0) {
						for (int i = 0; i < ranks.transform.childCount; i++) {
								Destroy (ranks.transform.GetChild (i).gameObject);
						}
				}

				rankPlayerList = new List<Rank>();
				panelDarg.GetComponent<UIDraggablePanel> ().enabled = false;
				panelDarg.transform.localPosition = new Vector3(0, 0, 0);
				panelDarg.GetComponent<UIPanel> ().clipRange = new Vector4(0, -20000*Screen.height/438f, 800000*Screen.width/794f, 250000*Screen.height/438f);
				//获取排行榜玩家数据
				GetRankData ();		
		}

		private void OnMenuYingli ()
		{
				// Same steps with category code 5.
				type = 5;//1连庄赢墩排行榜	2玩牌回合数排行榜   3礼物赢取排行榜  4玩吧币排行榜	5盈利排行榜  15总用豆数排行榜
				// 移除界面上的排行榜玩家列表
				if (ranks.transform.childCount > 0) {
						for (int i = 0; i < ranks.transform.childCount; i++) {
								Destroy (ranks.transform.GetChild (i).gameObject);
						}
				}
				rankPlayerList = new List<Rank>();
				panelDarg.GetComponent<UIDraggablePanel> ().enabled = false;
				panelDarg.transform.localPosition = new Vector3(0, 0, 0);
				panelDarg.GetComponent<UIPanel> ().clipRange = new Vector4(0, -20000*Screen.height/438f, 800000*Screen.width/794f, 250000*Screen.height/438f);
				//获取排行榜玩家数据
				GetRankData ();		
		}

		private void GetRankData ()
		{
				try {
						pclient = PomeloClientUtils.getPclient ();
						
						JsonObject jsonObject = new JsonObject ();
						jsonObject.Add ("type",type);
						// The list of this request; a category switched meanwhile holds a new one.
						List<Rank> list = rankPlayerList;
						pclient.request ("area.custHandler.getRanks",jsonObject,data=>{
								string dataStr = data.ToString ();
								Debuger.Log (dataStr);
								JsonData dataDeserl = JsonMapper.ToObject (dataStr);
								int code = (int)dataDeserl ["code"];
								
				  
								// A reply for a category since left is dropped, not mixed into the new list.
								if (code == Code.OK && list == rankPlayerList) {
										JsonData rankPlayerInfoArr = dataDeserl ["rankArr"];
										// If rankArr is missing, the flag stays down and the rows
										// cleared by the menu handler stay empty.
										if (rankPlayerInfoArr != null) {
					
						
												int roleId = 0;
												string userName = string.Empty;
												int level = 0;
												int score = 0;
						
												for (int i = 0; i < rankPlayerInfoArr.Count; i++) {
							
														JsonData resDeserl = JsonMapper.ToObject (rankPlayerInfoArr [i].ToJson ());
							
														roleId = (int)resDeserl ["roleId"];
														userName = (string)resDeserl ["nickname"];
														level = (int)resDeserl ["level"];
														score = (int)resDeserl ["score"];
							
														//把数据添加到对象中 然后再添加到集合里
														Rank rank = new Rank (roleId, userName, level, score);
														list.Add(rank);
														Debuger.Log("444555:"+list.Count);
						
												}
												// Raised even for an empty array; addPlayerItem then
												// only clears the rows and leaves dragging off.
												isHasRankData = true;
										}
								}				
						});
				} catch (System.Exception) {
						
				}
		}
		
		/// <summary>
		/// 添加玩家信息
		/// </summary>
		private void addPlayerItem ()
		{
				GameObject rankItem;
				int rank;
				int rank_t;
				
				// Rows are cleared again here because Start calls GetRankData without any earlier
				// clearing step.
				for (int j = 0; j < ranks.transform.childCount; j++) {
						Destroy (ranks.transform.GetChild (j).gameObject);
				}
				rank = 0;
				rank_t = 0;
				

				for (int i = 0; i < rankPlayerList.Count; i++) {
		
						GameObject instance = (GameObject)GameObject.Instantiate (Resources.Load ("Sc0032/Span")); 
						instance.name = "span" + i;
						instance.transform.parent = ranks.transform;
						// The new row is found again by its unique name "span" + i so its child
						// parts can be reached by path.
						GameObject jointInstance = GameObject.Find (instance.name);
						jointInstance.transform.localPosition = new Vector3 (0, 0, 0);
						jointInstance.transform.localScale = new Vector3 (1, 1, 1);
						
						GameObject.Find (jointInstance.name + "/_Avtr").GetComponent<UISprite> ().spriteName = "head" + rankPlayerList [i].roleId;
						GameObject.Find (jointInstance.name + "/_Title").GetComponent<UISprite> ().spriteName = "title" + rankPlayerList [i].level;
						GameObject.Find (jointInstance.name + "/_Title").GetComponent<UISprite> ().MakePixelPerfect ();
						// The title is first sized to its sprite, then halved; for example, a
						// 60x30 sprite ends at 30x15.
						GameObject.Find (jointInstance.name + "/_Title").GetComponent<UISprite> ().transform.localScale = 0.5f * GameObject.Find (jointInstance.name + "/_Title").GetComponent<UISprite> ().transform.localScale;


						GameObject.Find (jointInstance.name + "/_Nick").GetComponent<UILabel> ().text = rankPlayerList [i].nickname;
						GameObject.Find (jointInstance.name + "/_Score").GetComponent<UILabel> ().text = rankPlayerList [i].score.ToString ();
						
						UISprite indexLabel1 = GameObject.Find (jointInstance.name + "/_Index1").GetComponent<UISprite> ();
						UISprite indexLabel2 = GameObject.Find (jointInstance.name + "/_Index2").GetComponent<UISprite> ();
						
						// Ranks are drawn as digit sprites. For ranks 1 to 9 only _Index2 shows.
						// For rank 12, _Index1 gets "n1" (the first digit) and _Index2 gets "n2"
						// (rank % 10).
						rank = i + 1;
						rank_t = rank % 10;
						
						if (i < 9) {
								indexLabel1.gameObject.SetActive(false);
						} else {
								indexLabel1.spriteName = "n" + rank.ToString ().Substring (0, 1);
						}

						indexLabel2.spriteName = "n" + rank_t.ToString ();	
						
						// The player's own row is recognised by nickname equality and gets the
						// "my" background.
						if (AppData.nickname == rankPlayerList [i].nickname) {
				
								GameObject.Find (jointInstance.name + "/_Index_bg").GetComponent<UISprite> ().spriteName = "my";
						}
				}

				ranks.GetComponent<UIGrid> ().repositionNow = true;
				// The list can be dragged only when there are more than five rows.
				if (rankPlayerList.Count > 5) {
				
						panelDarg.GetComponent<UIDraggablePanel> ().enabled = true;
				}
						
		}
		


}
}
