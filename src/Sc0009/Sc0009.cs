/*
 * Drives the match lobby screen: it loads the player's match status from the Pomelo server, lets
 * the player sign up, and runs the server calls that seat them at a match desk before loading the
 * match scene. Request callbacks only store parsed values and raise a bool flag, and Update polls
 * those flags each frame to do all UI changes and scene loads. Signing up goes through applyMatch,
 * then whetherEntry, then either enterMatch or, after the player confirms a prompt, entryDesk;
 * both of those run changeArea, sometimes entryArea, then entryDesk. A request repeated every
 * three seconds also serves as a liveness check: if no reply arrives for eight seconds the client
 * is recreated, and when PomeloClientUtils raises isLJ, login runs and on success reloads the
 * match data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Pomelo.DotNetClient;
using UnityEngine;
using LitJson;
using SimpleJson;
using Lantatix.Utils;
using Lantatix.Sc0003;


namespace Lantatix.Sc0009
{
	/**
	 * 比赛主界面
	 */
	public class Sc0009 : MonoBehaviour
	{

		/// <summary>
		/// Fetched again from PomeloClientUtils.getPclient() before each request, so it follows a
		/// client that reconnection has replaced.
		/// </summary>
		private PomeloClient pclient;
		private UILabel eligibility;//参赛资格
		private UILabel parameter;//参赛参数
		private UILabel matchScoreObj;//比赛积分
		private UILabel jiRank;
		private UILabel yearRank;
		private UILabel yueRank;
		private UILabel zhouRank;
		private UILabel onlineNum;
		private int zhouNum = 0;
		private int yueNum = 0;
		private int jiNum = 0;
		private int yearNum = 0;
		/// <summary>
		/// 0 means the player has not applied today. Any other value counts as applied, both for
		/// Update's label and for enter, which then goes straight to whetherEntry.
		/// </summary>
		private int isApply = 0;//报名标示
		private int matchTimes = 0;//比赛参数
		private int lineNum = 0;//在线人数
		/// <summary>
		/// Raised by the initMatch callback once every field is parsed. Update consumes it to fill
		/// the labels and enable the register button.
		/// </summary>
		private bool isOK = false;
		private int matchScore = 0;
		//月赛报名成功标识
		private bool isEnterYue = false;
		/// <summary>
		/// Chooses which prompt enter shows a player who has not applied: true opens
		/// RegisterWindow, false opens EnterWindow.
		/// </summary>
		private bool isMatch = false;
		private GameObject window;
		private GameObject arrows;
		private GameObject content;
		private UILabel contInfo;
		private UIPanel panelInfo;
		private float sw;
		private float sh;
		/// <summary>
		/// Set to 3 while onNotice has the notice open and to 0 by closeWindow. onNotice reads it
		/// to decide whether a press opens or closes the notice.
		/// </summary>
		private int outNum = 0;
		private UISprite enterButton;
		//---------------------------
		private GameObject outWindow;
		private UILabel matchInfo;
		private string applyInfo = string.Empty;
		private GameObject EnterWindow;
		private GameObject Button_OK;
		private GameObject Button_ON;
		private UILabel EnterInfo;
		/// <summary>
		/// One-shot flags set by network callbacks and cleared by Update on the next frame, each
		/// linking a server outcome to its UI reaction.
		/// </summary>
		private bool isApplyOk = false;
		private bool isApplyFail = false;
		private bool isPass = false;
		private bool isFailed = false;
		private bool isWhetherEntry = false;
		private bool noWhetherEntry = false;
		private GameObject registerWindow;
		private bool isEntry = false;
		/// <summary>
		/// Desk target used by entryDesk. whetherEntry overwrites hallId, model and deskNum when
		/// the server answers with code 100; otherwise these starting values stay.
		/// </summary>
		private int hallId = 10;
		private int model = 2;
		private string deskNum = "00000";
		/// <summary>
		/// Static, so the value from the last successful entryDesk reply in enterMatch can still be
		/// read after the scene changes.
		/// </summary>
		public static string signInfo = string.Empty;
		/// <summary>
		/// Picks what enterHall does on confirm. 0 (set by the code-100 prompt in Update) seats the
		/// player with entryDesk. 1 (set by enter and sureRegister) applies with applyMatch.
		/// </summary>
		private int whereScene = 0;
		AsyncOperation async;
		private GameObject quickObj;
		private string matchTitle = string.Empty;

		/// <summary>
		/// runTime holds the last time a heartbeat reply was handled. Update reconnects once eight
		/// seconds pass without one.
		/// </summary>
		private bool isRun = false;
		private float runTime = 0;



		void Start()
		{
			// Applies the saved sound settings to every button under Anchor. The volume comes from
			// soundValue, and a stored sound value of 1 turns the button sounds off.
			UIButtonSound[] buttonSounds = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
			for (int j = 0; j < buttonSounds.Length; j++)
			{
				buttonSounds[j].volume = PlayerPrefs.GetFloat("soundValue");
				if (PlayerPrefs.GetInt("sound") == 1)
				{
					buttonSounds[j].enabled = false;
				}
				else
				{
					buttonSounds[j].enabled = true;
				}
			}

			eligibility = GameObject.Find ("eligibility_lable").GetComponent<UILabel>();
			parameter = GameObject.Find ("parameter_lable").GetComponent<UILabel>();
			matchScoreObj = GameObject.Find ("matcScore_lable").GetComponent<UILabel>();
			onlineNum = GameObject.Find ("onlineNum").GetComponent<UILabel>();

			window = GameObject.Find("Window");
			arrows = GameObject.Find("arrows");
			window.SetActive (false);
			content = GameObject.Find("content");
			contInfo = GameObject.Find("content/Label").GetComponent<UILabel>();
			content.SetActive (false);
			//--------------------------------------------
			registerWindow = GameObject.Find("RegisterWindow");
			registerWindow.SetActive(false);

			enterButton = GameObject.Find ("Button_register/Background").GetComponent<UISprite>();
			UIButtonMessage enterButtonMsg = enterButton.transform.parent.GetComponent<UIButtonMessage>();
			// The register button does nothing until Update has applied the initMatch reply, so
			// enter never runs on default status values.
			enterButtonMsg.enabled = false;

			outWindow = GameObject.Find ("OutWindow");
			matchInfo = GameObject.Find ("OutWindow/matchInfo").GetComponent<UILabel>();
			outWindow.SetActive (false);

			EnterWindow = GameObject.Find("EnterWindow");
			Button_OK = GameObject.Find ("EnterWindow/Button_OK");
			Button_ON = GameObject.Find ("EnterWindow/Button_ON");
			EnterInfo = GameObject.Find("EnterWindow/EnterInfo").GetComponent<UILabel>();
			EnterWindow.SetActive(false);

			panelInfo = GameObject.Find("PanelInfo").GetComponent<UIPanel>();
			// Scale factors against a 799 x 420.6 layout. On a 1598-pixel-wide screen sw is 2,
			// which doubles the clip width.
			sw = Screen.width / 799f;
			sh = Screen.height / 420.6f;
			panelInfo.clipRange = new Vector4 (0.0f, 0.0f, 1000000f * sw, 160000f * sh);
			// Sent only after every widget is found, because Update uses them as soon as the reply
			// sets isOK.
			initMatch();

			quickObj = GameObject.Find ("Panel_Match");
			// The trial panel is shown only when the username equals PomeloClientUtils.macUrl, the
			// same test enter uses to refuse sign-up.
			if (AppData.username.Equals (PomeloClientUtils.macUrl)) {
				quickObj.SetActive (true);
			} else {
				quickObj.SetActive (false);
			}

			// Calls zhuoli right away and then every 3 seconds. Its replies keep runTime current.
			InvokeRepeating( "zhuoli", 0.0F,  3f);
		}



		void Update()
		{
			//返回键回到上一界面
			if (Input.GetKeyDown (KeyCode.Escape)) {
				Application.LoadLevel ("Sc0003");
			}
			//比赛界面初始化
			if (isOK) {
				isOK = false;
				// Only the eligibility text differs between the two cases; the sprite and the
				// score are set the same way.
				if (isApply == 0) {
					eligibility.text = "今日未参赛";
					enterButton.spriteName = "competition"; 
					matchScoreObj.text = matchScore.ToString ();
				}else{
					eligibility.text = "今日已参赛";
					enterButton.spriteName = "competition";
					matchScoreObj.text = matchScore.ToString ();
				}
				//设置点击报名按钮可执行事件
				UIButtonMessage enterButtonMsg = enterButton.transform.parent.GetComponent<UIButtonMessage>();
				enterButtonMsg.enabled = true;
				//比赛参数
				parameter.text = matchTimes.ToString();
				onlineNum.text = "当前在线人数: "+lineNum.ToString();
			}

			//报名成功
			if (isApplyOk) {
				isApplyOk = false;
				registerWindow.SetActive(false);
				EnterWindow.SetActive(false);
				enterButton.spriteName = "competition";
				// After a successful application, the entry check starts at once instead of
				// waiting for another tap.
				whetherEntry();
			}
			//报名失败
			if(isApplyFail){
				isApplyFail = false;
				registerWindow.SetActive(false);
				EnterWindow.SetActive(false);

				outWindow.SetActive(true);
				matchInfo.text = applyInfo;
			}
			//可以进场
			if (isWhetherEntry) {
				isWhetherEntry = false;

				enterMatch();
			}
			//不能进场
			if(noWhetherEntry){
				noWhetherEntry= false;
				outWindow.SetActive(true);
				matchInfo.text = applyInfo;
			}
			//弹出进入提示框
			if (isEntry) {
				isEntry = false;
				EnterWindow.SetActive(true);
				Button_OK.SetActive(true);
				Button_ON.SetActive(true);
				EnterInfo.text = applyInfo;
				// Confirming this prompt seats the player at the hall, model and desk the server
				// just returned.
				whereScene = 0;
			}
			//进入比赛
			if (isPass) {
				isPass = false;
				outWindow.SetActive(true);
				matchInfo.text = applyInfo;

				// Remembers this scene and passes the match model to Sc0003.MainPanel before the
				// asynchronous load of Sc0005 starts.
				AppData.sceneName = Application.loadedLevelName;
				Sc0003.MainPanel.model = model;
				StartCoroutine(loadScene());//进入比赛场景
			}
			//进入失败
			if (isFailed) {
				isFailed = false;
				outWindow.SetActive(true);
				matchInfo.text = applyInfo;
			}

			if (PomeloClientUtils.isLJ) {
				PomeloClientUtils.isLJ = false;
				login ();
			}

			// With replies every 3 seconds, isRun resets runTime well before 8 seconds pass. If
			// none arrive, the client is recreated and runTime moves forward, so the next retry is
			// another 8 seconds away.
			if ((Time.timeSinceLevelLoad - runTime) >= 8f) {
				runTime = Time.timeSinceLevelLoad;
				reconnection ();
			}

			// Checked after the reconnection test, so a reply handled this frame still pushes the
			// next check back a full 8 seconds.
			if (isRun) {
				isRun = false;
				runTime = Time.timeSinceLevelLoad;
			}


		}

		/// <summary>
		/// Keeps the load handle in async; the coroutine ends when loading completes.
		/// </summary>
		IEnumerator loadScene(){
			async =  Application.LoadLevelAsync ("Sc0005");
			yield return async;
		}
		private void onBack(){
			Application.LoadLevel ("Sc0003");
		}

		private void onRank(){
			Application.LoadLevel ("Sc0091");
		}

		//比赛详细按钮
		private void onAward(){
			Application.LoadLevel ("Sc0094");
		}

		//比赛实地按钮
		private void onRule(){
			AppData.sceneName = Application.loadedLevelName;
			Application.LoadLevel ("Sc0093");
		}

		//比赛说明按钮
		private void onNotice(){
			// Acts as a toggle. A press while the notice is open closes it. Otherwise the notice
			// opens, the panel and content scroll into place, and the colliders of the register
			// and share buttons are turned off so taps don't reach them.
			if (window.activeSelf && outNum == 3) {
				window.SetActive(false);
				content.SetActive(false);
				GameObject.Find("Button_register").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find("Button_share").GetComponent<BoxCollider>().enabled = true;
			} else {
				outNum = 3;
				window.SetActive(true);
				arrows.transform.localPosition = new Vector3 (155.9f,-134.5f,0f);
				panelInfo.transform.localPosition = new Vector3 (0.0f,3831.104f * sh,-1.0f);
				panelInfo.clipRange = new Vector4 (0.0f,-3831.104f * sh,1000000f * sw,160000f * sh);
				content.SetActive (true);
				content.transform.localPosition = new Vector3 (0.0f,-178500f,-1.0f);
				contInfo.text = "1.此次赛事过程中，星海游戏官方对线上及线下比赛过程将实施全程监控，经查发现任何利用多人合作，或电脑托管等形式配合刷分的玩家，官方有权对其采取取消比赛资格和永久删除其游戏帐号的处理。\n2.话费充值卡可直接充值到玩家手机上，如玩家察看上述链接后依旧无法了解奖品使用方法，请致电网汇通客服部门。\n3.活动开始后，官方每天在官网发布玩家排名，方便玩家了解目前状况。请参与活动的玩家注意关注官网动态。\n4.线下活动前，官方会通过电话方式联系入围决赛的玩家，确认身份，同时也通知决赛的时间。请参与活动的玩家及时更新自己在星海游戏官网注册信息中的电话号码一项，以便联系。\n5.周六，日及国定节假日的获奖公告顺延到下一工作日或另行公告通知。\n6.玩家在决赛现场参与比赛，到现场后需向官方提交真实有效证件（身份证、军官证或护照等）、游戏id、昵称、注册邮箱等资料以确认身份，如无法提交准确资料，云帆文化将有权取消该玩家比赛及获奖资格。\n7.决赛现场将有国家公证人员，全程公证。\n8.由于决赛在贵阳举行，玩家因比赛而产生的各种费用请玩家自理。\n9.凡是在活动期间进入捉鸡麻将比赛区进行游戏的玩家，官方都视为已经参与活动并已仔细阅读官网所载活动说明，如玩家以没有仔细阅读活动说明为由发生的一切纠纷，官方恕不服务。";
				GameObject.Find("Button_register").GetComponent<BoxCollider>().enabled = false;
				GameObject.Find("Button_share").GetComponent<BoxCollider>().enabled = false;
			}
		}

		private void onLastRank(){
			Application.LoadLevel ("Sc0092");
		}

		/// <summary>
		/// Resets outNum so the next onNotice press opens the notice again, and turns back on the
		/// colliders that onNotice turned off.
		/// </summary>
		private void closeWindow(){
			if (window.activeSelf) {
				outNum = 0;
				window.SetActive(false);
				content.SetActive(false);
				GameObject.Find("Button_register").GetComponent<BoxCollider>().enabled = true;
				GameObject.Find("Button_share").GetComponent<BoxCollider>().enabled = true;
			}
		}

		//报名
		private void enter(){
			// Resets model, which an earlier code-100 whetherEntry reply may have replaced.
			model = 2;
			// Trial accounts only get a message. A player who has not applied sees RegisterWindow
			// or EnterWindow depending on isMatch. A player who has already applied goes straight
			// to whetherEntry.
			if (AppData.username.Equals (PomeloClientUtils.macUrl)) {
				outWindow.SetActive(true);
				matchInfo.text = " 亲，快速试玩帐号不可进行比赛和抽奖，请注册帐号再来吧，还有50000豆赠送哦！";
			} else {
				if (isApply == 0) { //没有报名
					if (isMatch) {
						registerWindow.SetActive (true);
						GameObject.Find ("matchTitle").GetComponent<UILabel> ().text = matchTitle;
					} else {
						EnterWindow.SetActive (true);
						Button_OK.SetActive (true);
						Button_ON.SetActive (true);
						EnterInfo.text = matchTitle;
						whereScene = 1;
					}
				} else {
					whetherEntry ();
				}
			}
		}
		//关闭报名弹出框
		private void closeEnter(){
			registerWindow.SetActive(false);
		}

		//是否报名
		private void sureRegister(){
			// Shows EnterWindow and sends applyMatch at once. Update closes the window again on
			// either reply.
			EnterWindow.SetActive(true);
			Button_OK.SetActive(true);
			Button_ON.SetActive(true);
			EnterInfo.text = matchTitle;
			whereScene = 1;
			applyMatch ();
		}
		//关闭消息框
		private void colseOutWindow(){
			outWindow.SetActive(false);
		}
		//关闭进入框
		private void colseEnter(){
			EnterWindow.SetActive(false);
		}
		//确认进入
		private void enterHall(){
			// whereScene decides whether confirming seats the player at the server-given desk or
			// sends the application.
			if (whereScene == 0) {
				entryDesk ();
			}  else {
				applyMatch();
			}


		}

		private void quickJion(){
			Application.LoadLevel ("Sc0002");//加载快捷菜单游戏界面
		}
		private void tempJion(){
			quickObj.SetActive (false);
		}

		//初始化个人信息
		private void initMatch(){
			// The catch only covers errors while the request is built and sent. Once request
			// returns, exceptions thrown inside the callback are outside it. The same holds for
			// the other request methods.
			try{
				this.pclient = PomeloClientUtils.getPclient();
				JsonObject obj = new JsonObject();
				obj.Add("playerId",AppData.playerId);
				pclient.request("area.matchHandler.initMatch",obj,delegate(JsonObject data){
					string strJson = data.ToString();
					Debuger.Log(strJson);
					LitJson.JsonData jsonObject = LitJson.JsonMapper.ToObject(strJson);

					int code = (int)jsonObject["code"];
					// On any code other than Code.OK nothing is set and isOK stays false, so the
					// register button stays disabled.
					if(code == Code.OK){
						zhouNum = (int)jsonObject["zhouRank"];
						jiNum = (int)jsonObject["jiRank"];
						yearNum = (int)jsonObject["yearRank"];
						isApply = (int)jsonObject["isApply"];
						matchTimes = (int)jsonObject["matchTimes"];
						lineNum = (int)jsonObject["onlineNum"];
						matchScore = (int)jsonObject["matchScore"];
						matchTitle = (string)jsonObject["matchTitle"];
						//增加月赛
						isEnterYue = (bool)jsonObject["isEnterYue"];
						isMatch = (bool)jsonObject["isMatch"];
						isOK = true;

					}


				});
			}catch(Exception){
			}
		}

		//////////////////////////////////////////////报名相关的接口///////////////////////////////////////////////
		//报名
		private void applyMatch(){
			try{
				this.pclient = PomeloClientUtils.getPclient();
				JsonObject obj = new JsonObject();
				obj.Add("playerId",AppData.playerId);
				pclient.request("area.matchHandler.applyMatch",obj,delegate(JsonObject data){
					Debuger.Log(data.ToString());
					LitJson.JsonData jsonObject = LitJson.JsonMapper.ToObject(data.ToString());
					// info is read before the code check, so both outcomes have a message for
					// OutWindow.
					applyInfo = (string)jsonObject["info"];
					int code = (int)jsonObject["code"];
					if(code == Code.OK){
						// Taken from the reply, so a later enter press goes to whetherEntry
						// instead of applying again.
						isApply = (int)jsonObject["isApply"];
						isApplyOk = true;
					}else{
						isApplyFail = true;
					}
				});
			}catch(Exception){
			}
		}

		//进入场次之前的判断是否从给定的游戏馆进入
		private void whetherEntry(){
			try{
				this.pclient = PomeloClientUtils.getPclient();
				JsonObject obj = new JsonObject();
				obj.Add("hallId",hallId);
				obj.Add("playerId",AppData.playerId);
				pclient.request("area.playerHandler.whetherEntry",obj,delegate(JsonObject data){
					Debuger.Log(data.ToString());
					LitJson.JsonData jsonObject = LitJson.JsonMapper.ToObject(data.ToString());
					int code = (int)jsonObject["code"];
					// Three outcomes. Code.OK enters the match directly. Code 100 stores the
					// server's hall, model and desk and asks the player to confirm. Anything else
					// only shows the server's info text.
					if(code == Code.OK){
						isWhetherEntry = true;
					}else if(code == 100){
						applyInfo = (string)jsonObject["info"];
						hallId = (int)jsonObject["hallId"];
						model = (int)jsonObject["model"];
						deskNum = (string)jsonObject["deskNum"];
						isEntry = true;
					}else{
						applyInfo = (string)jsonObject["info"];
						noWhetherEntry = true;
					}
				});
			}catch(Exception){
			}
		}

		//比赛进场
		private void enterMatch(){
			try{
				this.pclient = PomeloClientUtils.getPclient();
				JsonObject obj = new JsonObject();
				// This path sends hall 10 here, and hall 10, model 2 and desk "00000" to entryDesk
				// below, rather than the hallId, model and deskNum fields.
				obj.Add("targetHid",10);
				obj.Add("playerId",AppData.playerId);
				pclient.request("area.playerHandler.changeArea",obj,delegate(JsonObject data){
					Debuger.Log(data.ToString());
					LitJson.JsonData jsonObject = LitJson.JsonMapper.ToObject(data.ToString());
					Debuger.Log("=========="+hallId+" "+model+" "+deskNum);
					int code = (int)jsonObject["code"];
					if(code == Code.OK){
						int changeFlag = (int)jsonObject["changeFlag"];

						// A changeFlag equal to Code.OK adds an entryArea call before entryDesk;
						// any other value goes to entryDesk directly. If entryArea does not return
						// Code.OK, the chain ends with no flag set, so no message appears.
						if(changeFlag == Code.OK){

							JsonObject areaObj = new JsonObject();


							areaObj.Add("playerId",AppData.playerId);
							pclient.request("area.playerHandler.entryArea",areaObj,delegate(JsonObject areaData){
								LitJson.JsonData areaTemp = LitJson.JsonMapper.ToObject(areaData.ToString());
								if((int)areaTemp["code"] == Code.OK){
									pclient = PomeloClientUtils.getPclient();
									JsonObject deskObj = new JsonObject();
									deskObj.Add("hallId",10);
									deskObj.Add("model",2);
									deskObj.Add("deskNum","00000");
									deskObj.Add("playerId",AppData.playerId);
									pclient.request("area.playerHandler.entryDesk",deskObj,delegate(JsonObject deskData){
										Debuger.Log(deskData.ToString());
										LitJson.JsonData deskTemp = LitJson.JsonMapper.ToObject(deskData.ToString());
										applyInfo = (string)deskTemp["info"];
										if((int)deskTemp["code"] == Code.OK){
											// Kept in the static field before isPass triggers the
											// scene load.
											signInfo = (string)deskTemp["signInfo"];
											isPass = true;
										}else{
											isFailed = true;
										}
									});
								}
							});

						}else{
							pclient = PomeloClientUtils.getPclient();
							JsonObject deskObj = new JsonObject();
							deskObj.Add("hallId",10);
							deskObj.Add("model",2);
							deskObj.Add("deskNum","00000");
							deskObj.Add("playerId",AppData.playerId);
							pclient.request("area.playerHandler.entryDesk",deskObj,delegate(JsonObject deskData){
								Debuger.Log(deskData.ToString());
								LitJson.JsonData deskTemp = LitJson.JsonMapper.ToObject(deskData.ToString());
								applyInfo = (string)deskTemp["info"];
								if((int)deskTemp["code"] == Code.OK){
									signInfo = (string)deskTemp["signInfo"];
									isPass = true;
								}else{
									isFailed = true;
								}
							});
						}
					}
				});
			}catch(Exception){
			}
		}


		/// <summary>
		/// Runs the same changeArea, entryArea, entryDesk chain as enterMatch, but with the hallId,
		/// model and deskNum from the code-100 reply. It also sends nickname to entryArea and
		/// zpFlag 1 to entryDesk, and does not store signInfo.
		/// </summary>
		private void entryDesk(){
			try{
				this.pclient = PomeloClientUtils.getPclient();
				JsonObject obj = new JsonObject();
				obj.Add("targetHid",hallId);
				obj.Add("playerId",AppData.playerId);
				pclient.request("area.playerHandler.changeArea",obj,delegate(JsonObject data){
					Debuger.Log(data.ToString());
					LitJson.JsonData jsonObject = LitJson.JsonMapper.ToObject(data.ToString());
					int code = (int)jsonObject["code"];
					if(code == Code.OK){
						int changeFlag = (int)jsonObject["changeFlag"];

						if(changeFlag == Code.OK){

							JsonObject areaObj = new JsonObject();


							areaObj.Add("playerId",AppData.playerId);
							areaObj.Add("nickname",AppData.nickname);
							pclient.request("area.playerHandler.entryArea",areaObj,delegate(JsonObject areaData){
								LitJson.JsonData areaTemp = LitJson.JsonMapper.ToObject(areaData.ToString());

								if((int)areaTemp["code"] == Code.OK){
									pclient = PomeloClientUtils.getPclient();
									JsonObject deskObj = new JsonObject();
									deskObj.Add("hallId",hallId);
									deskObj.Add("model",model);
									deskObj.Add("deskNum",deskNum);
									deskObj.Add("playerId",AppData.playerId);
									deskObj.Add("zpFlag",1);
									pclient.request("area.playerHandler.entryDesk",deskObj,delegate(JsonObject deskData){
										LitJson.JsonData deskTemp = LitJson.JsonMapper.ToObject(deskData.ToString());
										applyInfo = (string)deskTemp["info"];
										if((int)deskTemp["code"] == Code.OK){
											isPass = true;
										}else{
											isFailed = true;
										}
									});
								}
							});
							
						}else{
							pclient = PomeloClientUtils.getPclient();
							JsonObject deskObj = new JsonObject();
							deskObj.Add("hallId",hallId);
							deskObj.Add("model",model);
							deskObj.Add("deskNum",deskNum);
							deskObj.Add("playerId",AppData.playerId);
							deskObj.Add("zpFlag",1);
							pclient.request("area.playerHandler.entryDesk",deskObj,delegate(JsonObject deskData){
								LitJson.JsonData deskTemp = LitJson.JsonMapper.ToObject(deskData.ToString());
								applyInfo = (string)deskTemp["info"];
								if((int)deskTemp["code"] == Code.OK){
									isPass = true;
								}else{
									isFailed = true;
								}
							});
						}
					}
				});
			}catch(Exception){
			}
		}

		private void OnShare(){
			StringUtil.ShareMethod ();
		}

		/// <summary>
		/// The reply content is ignored; only its arrival sets isRun. If sending fails, the error
		/// is logged and the next repeat tries again.
		/// </summary>
		private void zhuoli(){
			try{
				pclient = PomeloClientUtils.getPclient ();
				JsonObject obj = new JsonObject ();
				pclient.request ("area.custHandler.recharge", obj, delegate(JsonObject data) {
					isRun = true;
				});
			}catch(System.Exception){
				Debuger.Log("exception 2190...");

			}
		}

		private void reconnection() {
			// Replaces the shared client. The methods here pick it up through getPclient on their
			// next request.
			PomeloClientUtils.CreatePclient ();
		}

		private void login(){
			try{
				this.pclient = PomeloClientUtils.getPclient();
				JsonObject obj = new JsonObject();
				obj.Add("username",AppData.username);
				obj.Add("password",AppData.password);
				obj.Add("sid",AppData.sid);
				obj.Add("playerId",AppData.playerId);
				// Resends the stored credentials, session id and player id. On success it
				// refreshes the AppData profile and reloads match status; on any other code
				// nothing changes.
				pclient.request("connector.entryHandler.login",obj,delegate(JsonObject data){
					LitJson.JsonData jsonObject = LitJson.JsonMapper.ToObject(data.ToString());
					
					int code = (int)jsonObject["code"];
					
					if(code == Code.OK){
						AppData.username = (string)jsonObject["username"];
						AppData.password =(string) jsonObject["password"];
						AppData.nickname = (string)jsonObject["nickname"];
						AppData.level = (int)jsonObject["level"];
						AppData.roleId = (int)jsonObject["roleId"];
						AppData.douNum = (int)jsonObject["douNum"];
						AppData.playerId = (int)jsonObject["playerId"];

						initMatch ();


					}
					
				});
			}catch(Exception){
			}
		}
	}
}
