/*
 * Drives a player-profile screen. On start it polls the server for the player's record every three
 * seconds, and once a reply arrives it fills the profile labels and stops polling. Server
 * callbacks only store values and raise flags (isLoadDataEnd, giftLogSucceed, noGift). Update
 * consumes each flag once and does all the UI writes. A gift button disables the bottom bar's
 * colliders, opens the gift-log panel and requests the gifts received for that gift id, which the
 * callback joins into one markup string. ClosePanelGiftLog hides the panel and turns those
 * colliders back on.
 */
namespace Lantatix.Sc0031 {

using UnityEngine;
using System.Collections;

using Pomelo.DotNetClient;
using SimpleJson;
using Lantatix.Model;
using Lantatix.Utils;
using LitJson;

public class GetZhanData : MonoBehaviour
{
	/// <summary>
	/// Update reads these only after getFight's callback has overwritten both with server values
	/// and raised isLoadDataEnd.
	/// </summary>
	private string roleId = "hehe";
	private string douNum = "hehe";

	public UISprite avtr;

	private PomeloClient pclient; 
	
	private int scoreNum;
	private int useScore;
	private int yinBi;
	private string nick;
	private string title;
	private string vip;
	private string usename;
	private string winNum;
	private string lossNum;
	private string tieNum;
	private string lianzhuang;
	private string zimoNum;
	private string hupaiNum;
	private string fangpaoNum;
	private int maotaiNum;
	private int roseNum;
	private int beefPowderNum;
	private int maojianNum;
	/// <summary>
	/// Raised by the getFight callback after every field has been assigned, so Update never shows a
	/// half-filled record.
	/// </summary>
	private bool isLoadDataEnd;

	GameObject uTitle;
	GameObject endDate;
	private GameObject panelSm;

	private UILabel jifenUl;

	private GameObject goGiftLogList;
	private UIPanel panelGiftLogList;
	private GameObject goGrid;
	private GameObject goGiftBg;
	private UILabel labelGiftLog;
	/// <summary>
	/// Raised when a non-empty gift list has been built into logStr; noGift is raised instead when
	/// the server returns zero entries.
	/// </summary>
	private bool giftLogSucceed;

	public static string nextLevelName;
	private int gid;//礼物ID
		
	/// <summary>
	/// ServiceGetGiftLogs appends one line per received gift. GiftPubFun empties it before each
	/// request so lists for different gifts do not stack.
	/// </summary>
	private string logStr = string.Empty;
	private int logsNum;
	private string filename = string.Empty;
	private UILabel noRecgiftInfo;
	private bool noGift;

	void Start ()
	{	
		// 进行设置音量
		UIButtonSound[] btnSounds = GameObject.Find ("Anchor").GetComponentsInChildren<UIButtonSound> ();
		
		for (int i =0; i<btnSounds.Length; i++) {			
			// A stored sound value of 1 turns off every button sound under Anchor. Any other
			// value, including an unset key (which reads as 0), leaves them on.
			btnSounds [i].volume = PlayerPrefs.GetFloat ("soundValue");
			if (PlayerPrefs.GetInt ("sound") == 1) {
				btnSounds [i].enabled = false;
			} else {
				btnSounds [i].enabled = true;
			}
		}
		avtr.spriteName = "head"+AppData.roleId;
		endDate = GameObject.Find ("endDate");
		
		
		panelSm = GameObject.Find ("PanelSm");
		// Panels are looked up before being deactivated, because GameObject.Find does not return
		// inactive objects.
		panelSm.SetActive (false);
		// Calls getFight at once and then every 3 seconds. Update cancels the repeat after the
		// first successful reply, so a failed request is simply retried on the next tick.
		InvokeRepeating("getFight",0,3);
		
		goGiftLogList = GameObject.Find("PanelGiftLogList");
		goGiftBg=GameObject.Find ("PanelGiftBg");
		labelGiftLog = GameObject.Find ("Label_GiftLog").GetComponent<UILabel> ();
		goGrid = GameObject.Find("GoGrid");
		noRecgiftInfo = GameObject.Find("noRecgiftInfo").GetComponent<UILabel>();
		noRecgiftInfo. text = string.Empty;
		
		panelGiftLogList = GameObject.Find("PanelGiftLogList").GetComponent<UIPanel>();
		//根据不同的分辨率大小进行设置panel的显示范围
		float fx = Screen.width /627.0f;
		float fy = Screen.height/380.0f;
		Debuger.Log(Screen.width +" "+Screen.height);
		panelGiftLogList.clipRange = new Vector4(0, -15000*fy, 360000*fx, 157000*fy);
		goGiftBg.SetActive(false);
		goGiftLogList.SetActive(false);
		
		uTitle = GameObject.Find ("_Title");
	}
	
	void Update ()
	{
		if (isLoadDataEnd) {
			// Cleared before anything else so this block runs once per reply; CancelInvoke ends
			// the polling started in Start.
			isLoadDataEnd=false;
			CancelInvoke("getFight");
			avtr.spriteName = "head"+roleId;
			
			GameObject.Find ("_DouNum").GetComponent<UILabel> ().text = douNum;
			GameObject.Find ("_PointNum").GetComponent<UILabel> ().text = useScore.ToString();
			GameObject.Find ("scoreNum").GetComponent<UILabel> ().text = "("+scoreNum.ToString()+")";
			GameObject.Find ("_Nick").GetComponent<UILabel> ().text = nick;
			uTitle.GetComponent<UISprite> ().spriteName = "title"+title;
			
			GameObject.Find ("_username").GetComponent<UILabel> ().text = usename;
			
			// The title's scale becomes half of its atlas sprite's outer size; for example, an
			// 80x40 sprite gives a local scale of (40, 20, 1).
			uTitle.transform.localScale =new Vector3( uTitle.GetComponent<UISprite>().atlas.GetSprite(uTitle.GetComponent<UISprite>().spriteName).outer.width*0.5f, uTitle.GetComponent<UISprite>().atlas.GetSprite(uTitle.GetComponent<UISprite>().spriteName).outer.height*0.5f,1);
			
			string time = DateUtil.getNowTime ();
			// The current time string is compared with vipTime as text. When now sorts after
			// vipTime, the VIP sprite is hidden and endDate becomes a blue clickable link.
			// Otherwise the end date is shown in black.
			if (time.CompareTo (vip)>0) {

				GameObject.Find ("_Vip").GetComponent<UISprite> ().enabled=false;
				
				endDate.GetComponent<UILabel>().text = "说明";
				endDate.GetComponent<UILabel>().color = Color.blue;
				// Adding UIButtonMessage makes a tap on endDate call OnShowSm on the Camera
				// object, which toggles panelSm.
				endDate.AddComponent("UIButtonMessage");
				endDate.GetComponent<UIButtonMessage>().target = GameObject.Find ("Camera");
				endDate.GetComponent<UIButtonMessage>().functionName = "OnShowSm";
				endDate.transform.localPosition = new Vector3(325,13,0);
			} else {
				GameObject.Find ("_Vip").GetComponent<UISprite> ().spriteName = "prop6";
				GameObject.Find ("_Vip").GetComponent<UISprite> ().color = Color.white;
				GameObject.Find ("endDate").GetComponent<UILabel> ().text = "(" + vip + "止)";
				GameObject.Find ("endDate").GetComponent<UILabel> ().color = Color.black;
				endDate.transform.localPosition = new Vector3(372,13,0);
			}
			
			GameObject.Find ("maotaiNum").GetComponent<UILabel> ().text = maotaiNum.ToString();
			GameObject.Find ("roseNum").GetComponent<UILabel> ().text = roseNum.ToString();
			GameObject.Find ("beefPowderNum").GetComponent<UILabel> ().text = beefPowderNum.ToString();
			GameObject.Find ("maojianNum").GetComponent<UILabel> ().text = maojianNum.ToString();
			
			GameObject.Find ("_WinNum").GetComponent<UILabel> ().text = winNum;
			GameObject.Find ("_LossNum").GetComponent<UILabel> ().text = lossNum;
			GameObject.Find ("_TieNum").GetComponent<UILabel> ().text = tieNum;
			GameObject.Find ("_LianZhuan").GetComponent<UILabel> ().text = lianzhuang;
			GameObject.Find ("_Zimo").GetComponent<UILabel> ().text = zimoNum;
			GameObject.Find ("_Hupai").GetComponent<UILabel> ().text = hupaiNum;
			GameObject.Find ("_FangPao").GetComponent<UILabel> ().text = fangpaoNum;
		}
		
		// 返回事件
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.LoadLevel ("Sc0003");
		}

		if (giftLogSucceed) {
			
			// The grid collider stays off, as GiftPubFun set it, unless the log has more than 10
			// entries.
			if(logsNum>10){
				goGrid.GetComponent<BoxCollider>().enabled = true;
			}

			noRecgiftInfo.text = string.Empty;
			labelGiftLog.text = logStr;
			giftLogSucceed = false;

		}

		if(noGift){
			noGift = false;
			noRecgiftInfo.text = "亲，还没有人送你礼物哦，赶快去求赠送吧！";
		}



	}	

	// 显示说明
	private void OnShowSm(){
		if (panelSm.activeSelf) {
			panelSm.SetActive (false);
		}else{
			panelSm.SetActive (true);
		}
	}

	private void ResultClick ()
	{
		Application.LoadLevel (AppData.sceneName);
	}

	/// <summary>
	/// Each gift button passes its own gift id (2 to 5) to GiftPubFun, which sends it to the server
	/// as giftId.
	/// </summary>
	private void OnMaotaiGift()
	{
		GiftPubFun (2);
	}
	
	private void OnMeiguiGift()
	{
		GiftPubFun (3);
	}
	
	private void OnNiuroufenGift()
	{
		GiftPubFun (4);
	}
	
	private void OnDuyunGift()
	{
		GiftPubFun (5);
	}
	
	// 赠送礼物
	private void GiftPubFun(int gidx)
	{
		//点击了礼品按钮之后则不能再接收点击事件

		BoxCollider[] bcols=GameObject.Find("Span3").GetComponentsInChildren<BoxCollider>();
		// Disabling the bottom bar's colliders stops further gift requests while the panel is
		// open; ClosePanelGiftLog turns them back on.
		for (int i =0; i< bcols.Length; i++) {
			bcols[i].enabled = false;
		}

		goGiftBg.SetActive (true);
		goGiftLogList.SetActive (true);
		labelGiftLog.text = string.Empty;
		noRecgiftInfo.text = "正在努力加载……";
		gid = gidx;
		logStr = string.Empty;
		goGrid.GetComponent<BoxCollider>().enabled = false;
		ServiceGetGiftLogs ();
	}
	//关闭礼品面板
	private void ClosePanelGiftLog(){
		
		goGiftBg.SetActive (false);
		goGiftLogList.SetActive (false);
		labelGiftLog.text = string.Empty;
		goGrid.GetComponent<BoxCollider>().enabled = true;

		//重新激活底部按钮
		BoxCollider[] bcols=GameObject.Find("Span3").GetComponentsInChildren<BoxCollider>();
		for (int i =0; i< bcols.Length; i++) {
			bcols[i].enabled = true;
		}
	}

	
	//显示战绩
	private void getFight ()
	{
		// Any exception here is swallowed; the repeating invoke tries again three seconds later.
		try {
			pclient = PomeloClientUtils.getPclient ();
			
			JsonObject jsonObject = new JsonObject ();
			jsonObject.Add ("playerId", AppData.playerId);
			
			pclient.request ("area.custHandler.getFight",jsonObject,data=>{
				string dataStr = data.ToString ();
				Debuger.Log (dataStr);
				JsonData dataDeserl = JsonMapper.ToObject (dataStr);
				int code = (int)dataDeserl ["code"];
									
				// Fields are assigned only when the code is OK. For any other code isLoadDataEnd
				// stays false and polling continues.
				if(code == Code.OK){
					maotaiNum = (int)dataDeserl ["maotai"];
					roseNum = (int)dataDeserl ["rose"];
					beefPowderNum = (int)dataDeserl ["beefPowder"];
					maojianNum = (int)dataDeserl ["maojian"];
					//个人详细战绩信息
					JsonData playerDetailInfo = dataDeserl["player"];
					roleId = ( (int)playerDetailInfo["roleId"]).ToString();
					douNum = ( (int)playerDetailInfo["douNum"]).ToString();
					scoreNum  = (int)playerDetailInfo["score"];
					useScore =  (int)playerDetailInfo["useScore"];
					yinBi = (int)playerDetailInfo["silver"];
					nick = (string)playerDetailInfo["nickname"];
					title = ( (int)playerDetailInfo["level"]).ToString();
					vip = (string)playerDetailInfo["vipTime"];
					usename = (string)playerDetailInfo["username"];
					//战绩
					
					winNum = ( (int)playerDetailInfo["win"]).ToString() +" 赢";
					lossNum = ( (int)playerDetailInfo["loss"]).ToString() +" 亏";
					tieNum = ( (int)playerDetailInfo["draw"]).ToString() +" 平";
					lianzhuang = ( (int)playerDetailInfo["remainDealer"]).ToString();
					zimoNum = ( (int)playerDetailInfo["zimo"]).ToString() +" 自摸";
					hupaiNum = ( (int)playerDetailInfo["hupai"]).ToString() +" 胡牌";
					fangpaoNum = ( (int)playerDetailInfo["fangpao"]).ToString() +" 放炮";
					isLoadDataEnd = true;
				}					
			});
		} catch (System.Exception) {
			
		}
	}

	private void ServiceGetGiftLogs(){
		try {
			ArrayList propAl =InitDataUtil.readProp();
			 
			pclient = PomeloClientUtils.getPclient ();
		
			JsonObject jsonObject = new JsonObject ();
			jsonObject.Add ("giftId",gid);
			jsonObject.Add ("playerId",AppData.playerId);
			
			pclient.request ("area.custHandler.getSendGift",jsonObject,data=>{
				string dataStr = data.ToString ();
				Debuger.Log (dataStr);
				JsonData dataDeserl = JsonMapper.ToObject (dataStr);
				int code = (int)dataDeserl ["code"];
				
				if(code == Lantatix.Utils.Code.OK){
					JsonData giftsLogs = dataDeserl ["recgifts"];
					this.logsNum = giftsLogs.Count;

					// A zero count raises noGift, so Update shows the "no gifts yet" text in place
					// of the loading message.
					if(logsNum != 0){

						string sendName = string.Empty;
						string sendTime = string.Empty;
						int giftId = 0;
						string giftName = string.Empty;
						for (int i = 0; i < giftsLogs.Count; i++) {
							JsonData resDeserl = JsonMapper.ToObject (giftsLogs [i].ToJson ());
							
							sendName = (string)giftsLogs[i]["senderName"];
							sendTime = (string)giftsLogs[i]["sendTime"];
							giftId = (int)giftsLogs[i]["giftId"];
							
							// Gift ids are 1-based into the prop list; for example, giftId 3 reads
							// propAl[2].
							giftName = ((Prop)propAl[giftId-1]).propName;
							
							// Each line is numbered from 1, with the sender in a [000000] color
							// tag and the gift name in a [99ff99] tag, each closed by [-], ending
							// with CRLF.
							logStr = logStr+(i+1) +".[000000]" +sendName + "[-]于"+sendTime+"赠送[99ff99]"+giftName+"[-]\r\n";
							
							
						}
					
						giftLogSucceed = true;
						Debuger.Log("1-giftLogSucceed"+giftLogSucceed);
					}else{
						
						Debuger.Log("2-giftLogSucceed"+giftLogSucceed);
						noGift = true;
						
					}

				}
						
			});
		} catch (System.Exception) {
		}
	}

	private void Share ()
	{
		StringUtil.ShareMethod ();
	}

}
}
