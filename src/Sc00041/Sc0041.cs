/*
 * Runs a lobby screen that shows online counts and beishu values for six halls, checks with the
 * server before the player enters a chosen hall, and then takes the player into a desk. Server
 * replies arrive in Pomelo request callbacks, which only store values and raise bool flags. Update
 * reads each flag once per frame, clears it, and then changes the UI or loads a scene. The server
 * is asked for entry in a set order: whetherEntry, then changeArea, then entryArea only when
 * needed, then entryDesk. A request sent every 3 s keeps a timer fresh, and Update recreates the
 * client when that timer goes stale.
 */
using UnityEngine;

using SimpleJson;
using Pomelo.DotNetClient;
using LitJson;
using System;

using Lantatix.Utils;
using Lantatix.Sc0003;

namespace Lantatix.Sc00041 {
	public class Sc0041 : MonoBehaviour {
		private PomeloClient pclient;
		/// <summary>
		/// Every hall button sets this to 2, and only a code-100 reply from whetherEntry can
		/// replace it. Before Sc0005 loads, Update copies it to MainPanel.model.
		/// </summary>
		private int model = 2;
		//大厅id
		private int hallId = 4;
		/// <summary>
		/// Sent with each entryDesk request. It stays "00000" unless a code-100 reply replaces it,
		/// and nothing here resets it afterwards.
		/// </summary>
		private string deskNum = "00000";
		/// <summary>
		/// Text shared between the server callbacks and the dialogs. The callbacks write it, and
		/// Update shows it.
		/// </summary>
		private string message = string.Empty;

		/// <summary>
		/// Flags raised in callbacks or catch blocks and handled by Update, which clears each one
		/// when it acts on it.
		/// </summary>
		private bool isWhetherEntry = false;
		private bool noWhetherEntry = false; 
		private bool isEntry = false;
		private bool isOK = false;

		//表示弹出窗口选择是否进入房间的页面
		private GameObject outWindow;
		private GameObject outMakeSuer;
		private GameObject outColse;
		private GameObject outOk;
		private UILabel enterInfo;
		private UILabel loggerMsg;			//重新显示错误信息


		//进入房间判断
		private bool isFailed = false;
		private bool isPass = false;

		//每个房间的在线人数
		private UILabel onLine1;
		private UILabel onLine2;
		private UILabel onLine3;
		private UILabel onLine4;
		private UILabel onLine5;
		private UILabel onLine6;
		private int onLineNum1;
		private int onLineNum2;
		private int onLineNum3;
		private int onLineNum4;
		private int onLineNum5;
		private int onLineNum6;
		//每个房间的倍数
		GameObject beishu1;
		GameObject beishu2;
		GameObject beishu3;
		GameObject beishu4;
		GameObject beishu5;
		GameObject beishu6;
		private int beishuNum1;
		private int beishuNum2;
		private int beishuNum3;
		private int beishuNum4;
		private int beishuNum5;
		private int beishuNum6;

		private AsyncOperation async;

		//协议
		private bool isRun = false;
		//执行协议的时间
		private float runTime;

		// Use this for initialization
		void Start () {
			outWindow = GameObject.Find ("Outwindow");
			outMakeSuer = GameObject.Find ("Button_suer");
			outColse = GameObject.Find ("Button_close");
			outOk = GameObject.Find ("Button_ok");
			enterInfo = GameObject.Find ("enterInfo").GetComponent<UILabel>();
			loggerMsg = GameObject.Find ("loggerMsg").GetComponent<UILabel>();
			outWindow.SetActive (false);

			//获取每个房间在线人数对应的id
			onLine1 = GameObject.Find("itme1/Label").GetComponent<UILabel>();
			onLine2 = GameObject.Find("itme2/Label").GetComponent<UILabel>();
			onLine3 = GameObject.Find("itme3/Label").GetComponent<UILabel>();
			onLine4 = GameObject.Find("itme4/Label").GetComponent<UILabel>();
			onLine5 = GameObject.Find("itme5/Label").GetComponent<UILabel>();
			onLine6 = GameObject.Find("itme6/Label").GetComponent<UILabel>();
			
			//获取每个房间倍数显示
			beishu1 = GameObject.Find("beishu1");
			beishu1.SetActive(false);
			beishu2 = GameObject.Find("beishu2");
			beishu2.SetActive(false);
			beishu3 = GameObject.Find("beishu3");
			beishu4 = GameObject.Find("beishu4");
			beishu5 = GameObject.Find("beishu5");
			beishu6 = GameObject.Find("beishu6");

			// Calls zhuoli right away and then every 3 s for as long as this component is active.
			// Its replies keep Update's 8 s reconnection timer from firing.
			InvokeRepeating("zhuoli", 0f, 3f);

			getData();
		}
		// Update is called once per frame
		void Update () {
			// Escape goes back as onBack does.
			if (Input.GetKeyDown(KeyCode.Escape)) {
				onBack();
			}
			// Set only after getData gets an OK reply, so the labels always show the most recent
			// successful poll.
			if(isOK == true) {
				isOK = false;
				onLine1.text = onLineNum1.ToString();
				onLine2.text = onLineNum2.ToString();
				onLine3.text = onLineNum3.ToString();
				onLine4.text = onLineNum4.ToString();
				onLine5.text = onLineNum5.ToString();
				onLine6.text = onLineNum6.ToString();
				
				//判断是否显示倍数
				if(beishuNum1 > 1) {
					beishu1.SetActive(true);
					beishu1.GetComponentInChildren<UILabel>().text = beishuNum1.ToString() + "倍积分";
				} else {
					beishu1.SetActive(false);
				}
				if(beishuNum2 > 1) {
					beishu2.SetActive(true);
					beishu2.GetComponentInChildren<UILabel>().text = beishuNum2.ToString() + "倍积分";
				} else {
					beishu2.SetActive(false);
				}
				if(beishuNum3 > 1) {
					beishu3.SetActive(true);
					beishu3.GetComponentInChildren<UILabel>().text = beishuNum3.ToString() + "倍积分";
				} else {
					beishu3.SetActive(false);
				}
				if(beishuNum4 > 1) {
					beishu4.SetActive(true);
					beishu4.GetComponentInChildren<UILabel>().text = beishuNum4.ToString() + "倍积分";
				} else {
					beishu4.SetActive(false);
				}
				if(beishuNum5 > 1) {
					beishu5.SetActive(true);
					beishu5.GetComponentInChildren<UILabel>().text = beishuNum5.ToString() + "倍积分";
				} else {
					beishu5.SetActive(false);
				}
				if(beishuNum6 > 1) {
					beishu6.SetActive(true);
					beishu6.GetComponentInChildren<UILabel>().text = beishuNum6.ToString() + "倍积分";
				} else {
					beishu6.SetActive(false);
				}
			}
			// An OK reply from whetherEntry goes straight to enterHall with no dialog.
			if(isWhetherEntry == true) {
				isWhetherEntry = false;
				enterHall();
			}
			// A refused entry shows the dialog with only the OK button, and the server's info goes
			// in loggerMsg.
			if(noWhetherEntry == true) {
				outWindow.SetActive (true);
				outMakeSuer.SetActive (false);
				outColse.SetActive (false);
				outOk.SetActive (true);
				//重置loggerMsg
				loggerMsg.text = string.Empty;
				enterInfo.text = string.Empty;
				loggerMsg.text = message;
				noWhetherEntry = false;
			}
			// The player is already somewhere else, so the dialog asks for confirmation. By now
			// hallId, model and deskNum hold the server's values, which onSure passes on to
			// enterHall.
			if (isEntry == true) {
				isEntry = false;
				outWindow.SetActive (true);
                outMakeSuer.SetActive (true);
                outColse.SetActive (true);
				outOk.SetActive (false);
				enterInfo.text = string.Empty;
				//显示提示信息
				loggerMsg.text = message;
			}
			
			// Entry failures show their text in enterInfo, while the other two dialog cases use
			// loggerMsg.
			if(isFailed == true) {
				isFailed = false;
				outWindow.SetActive(true);
				outMakeSuer.SetActive(false);
				outColse.SetActive(false);
				outOk.SetActive(true);
				//重置loggerMsg
				loggerMsg.text = string.Empty;
				enterInfo.text = string.Empty;
				//显示错误信息
				enterInfo.text = message;
			}
			if(isPass == true) {
				isPass = false;
				//判断跳到哪个游戏场景
				MainPanel.model = model;
				// Stores this level's name before Sc0005 loads. onBack returns to
				// AppData.sceneName whenever that name differs from the current level.
				AppData.sceneName = Application.loadedLevelName;
				Application.LoadLevel("Sc0005");
			}

			//重连
			if(PomeloClientUtils.isLJ == true) {
				PomeloClientUtils.isLJ = false;
				login();
			}

			//协助执行
			if(Time.timeSinceLevelLoad - runTime >= 8) {
				runTime = Time.timeSinceLevelLoad;
				reconnection();
			}
			
			if(isRun == true) {
				isRun = false;
				runTime = Time.timeSinceLevelLoad;
			}
		}

		//退出到登录页面
		void onBack() {
			// Falls back to Sc0003 when the stored scene is the current one, so the player can't
			// loop back into this same screen.
			if(AppData.sceneName != Application.loadedLevelName) {
				Application.LoadLevel(AppData.sceneName);
			} else {
				Application.LoadLevel("Sc0003");
			}
		}

		//分享界面
		void onShare() {
			StringUtil.ShareMethod();
		}
		//同意进入游戏
		void onSure() {
			outWindow.SetActive(false);
			//调用进入游戏方法
			enterHall();
		}
		//拒绝进入游戏
		void onClose() {
            outWindow.SetActive (false);
		}

		//广场
		void buildingSquare() {
			// Each hall button sets model and its hallId, from 4 to 9, and then asks whetherEntry.
			// The result comes back later through the flags.
			model = 2;
			hallId = 4;
			whetherEntry();
		}
		//龙脉石
		void guizhouLingshan() {
			model = 2;
			hallId = 5;
			whetherEntry();
		}
		//青岩古镇
		void qingYan() {
			model = 2;
			hallId = 6;
			whetherEntry();
		}
		//花溪湖
		void honfengLake() {
			model = 2;
			hallId = 7;
			whetherEntry();
		}
		//文昌阁
		void wenchangge() {
			model = 2;
			hallId = 8;
			whetherEntry();
		}
		//甲秀楼
		void finestTower() {
			model = 2;
			hallId = 9;
			whetherEntry();
		}
		//获取在线玩家
		void getData() {
			//对问题进行捕获
			try {
				pclient = PomeloClientUtils.getPclient();
				JsonObject mes = new JsonObject();
				// The reply fills six online counts and six beishu values, and Update shows them
				// once isOK is set.
				pclient.request("area.custHandler.getOnLine", mes, (data) => {
					string jdata = data.ToString();
					Debuger.Log(jdata);
					JsonData jd = JsonMapper.ToObject(jdata);
					// Any code other than OK leaves the earlier numbers and labels as they were.
					if((int)jd["code"] == Code.OK) {
						onLineNum1 = (int)jd["online1"];
						onLineNum2 = (int)jd["online2"];
						onLineNum3 = (int)jd["online3"];
						onLineNum4 = (int)jd["online4"];
						onLineNum5 = (int)jd["online5"];
						onLineNum6 = (int)jd["online6"];
						
						//倍数
						beishuNum1 = (int)jd["beiShu1"];
						beishuNum2 = (int)jd["beiShu2"];
						beishuNum3 = (int)jd["beiShu3"];
						beishuNum4 = (int)jd["beiShu4"];
						beishuNum5 = (int)jd["beiShu5"];
						beishuNum6 = (int)jd["beiShu6"];
						isOK = true;
					}
				}); 
			} catch(Exception ex) {}
		}

		//进入拉房间之前判断是否在其他房间，若在，则需要进行二次确认
		void whetherEntry() {
			try {
				pclient = PomeloClientUtils.getPclient();
				JsonObject mes = new JsonObject();
				mes.Add("hallId", hallId);
				mes.Add("playerId", AppData.playerId);
				// The reply has three outcomes: OK enters at once, 100 asks for confirmation using
				// the server's hall, model and desk, and any other code shows info as a refusal.
				pclient.request("area.playerHandler.whetherEntry", mes, (data) => {
					string jdata = data.ToString();
					Debuger.Log(jdata);
					JsonData jd = JsonMapper.ToObject(jdata);
					if((int)jd["code"] == Code.OK) {
						isWhetherEntry = true;
					} else if((int)jd["code"] == 100) {
						message = (string)jd["info"];
						hallId = (int)jd["hallId"];
						model = (int)jd["model"];
						deskNum = (string)jd["deskNum"];
						isEntry = true;
					}else {
						message = (string)jd["info"];
						noWhetherEntry = true;
					}
				});
			} catch(Exception ex) {
				message = ex.Message;
				noWhetherEntry = true;
			}
		}
		//进入游戏大厅
		void enterHall() {
			try {
				pclient = PomeloClientUtils.getPclient();
				JsonObject mes = new JsonObject();
				mes.Add("targetHid", hallId);
				mes.Add("playerId", AppData.playerId);
				// If changeArea does not return OK, nothing happens and none of the flags is
				// raised.
				pclient.request("area.playerHandler.changeArea", mes, (data) => {
					string jdata = data.ToString();
					Debuger.Log(jdata);
					JsonData jd = JsonMapper.ToObject(jdata);
					if((int)jd["code"] == Code.OK) {
						//修改状态表
						if((int)jd["changeFlag"] == Code.OK) {
							//将玩家加入到大厅，通知大厅当前玩家已进入	
							JsonObject mesArea = new JsonObject();
							mesArea.Add("playerId", AppData.playerId);
							mesArea.Add("nickname", AppData.nickname);
							pclient.request("area.playerHandler.entryArea", mesArea, (data2) => {
								JsonData jd2 = JsonMapper.ToObject(data2.ToString());
								if((int)jd2["code"] == Code.OK) {
									pclient = PomeloClientUtils.getPclient();
									JsonObject mesTobe = new JsonObject();
									mesTobe.Add("hallId", hallId);
									mesTobe.Add("model", model);
									mesTobe.Add("deskNum", deskNum);
									mesTobe.Add("playerId", AppData.playerId);
									mesTobe.Add("zpFlag", 1);
									pclient.request("area.playerHandler.entryDesk", mesTobe, (data3) => {
										JsonData jd3 = JsonMapper.ToObject(data3.ToString());
										// info is read before code is checked, so both isPass and
										// isFailed have the server's text ready in message.
										message = (string)jd3["info"];
										if((int)jd3["code"] == Code.OK) {
											//成功
											isPass = true;
										} else {
											isFailed = true;
										}
									});
								}
							});
						} else {
							pclient = PomeloClientUtils.getPclient();
							JsonObject mesTobe = new JsonObject();
							mesTobe.Add("hallId", hallId);
							mesTobe.Add("model", model);
							mesTobe.Add("deskNum", deskNum);
							mesTobe.Add("playerId", AppData.playerId);
							mesTobe.Add("zpFlag", 1);
							pclient.request("area.playerHandler.entryDesk", mesTobe, (data3) => {
								JsonData jd3 = JsonMapper.ToObject(data3.ToString());
								message = (string)jd3["info"];
								if((int)jd3["code"] == Code.OK) {
									//成功
									isPass = true;
								} else {
									isFailed = true;
								}
							});
						}
					}
				});
			}catch(Exception ex) {
				message = ex.Message;
				isFailed = true;
			}
		}

		/// <summary>
		/// 协议区域
		/// </summary>
		//定时触发卓力
		void zhuoli() {
			try{
					pclient = PomeloClientUtils.getPclient();
					JsonObject mes = new JsonObject();
					pclient.request("area.custHandler.recharge", mes, (data) => {
						//允许协助
						isRun = true;
					});
			}catch(Exception ex) {
				Debuger.Log("exception 2190...");
			}
			
		}
		
		//协议
		void reconnection () {
			// Called by Update whenever 8 s go by without a zhuoli reply.
			PomeloClientUtils.CreatePclient (); 
		}
		
		//登录自动登录
		void login() {
			try {
				pclient = PomeloClientUtils.getPclient();
				JsonObject mes = new JsonObject();
				mes.Add("username", AppData.username);
				mes.Add("password", AppData.password);
				mes.Add("sid", AppData.sid);
				mes.Add("playerId", AppData.playerId);
				// Logs in again with the stored credentials. An OK reply overwrites AppData with
				// the server's values.
				pclient.request("connector.entryHandler.login", mes, (data) => {
					JsonData jd = JsonMapper.ToObject(data.ToString());
					if((int)jd["code"] == Code.OK) {
						//赋值
						AppData.username = (string)jd["username"];
						AppData.password = (string)jd["password"];
						AppData.nickname = (string)jd["nickname"];
						AppData.level = (int)jd["level"];
						AppData.roleId = (int)jd["roleId"];
						AppData.douNum = (int)jd["douNum"];
						AppData.playerId = (int)jd["playerId"];
						
						//更新用户数据
						getData();
					}
				});
			} catch(Exception ex) {}
		}

	}
}
