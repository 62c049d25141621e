/*
 * Shows the player's tasks from the server, lets them claim rewards for completed tasks, and runs
 * the server steps for sitting down at a table. Start caches the scene objects and sends the list
 * request. Each request callback only stores values in fields and raises a bool flag. Update
 * checks those flags every frame to build rows, show popups or load scenes, and clears each flag
 * it handles except isReceiveSucced, which closeInfo clears. Row buttons are named "Button" plus
 * the task id, so the click handlers and closeInfo recover the id from the GameObject name.
 */
using UnityEngine;
using System.Collections;
using Lantatix.Utils;
using Lantatix.Model;
using System.Collections.Generic;
using System;
using Pomelo.DotNetClient;
using SimpleJson;
using LitJson;

namespace Lantatix.Sc0037
{
	public class TaskList : MonoBehaviour
	{

		private PomeloClient pclient;
		/// <summary>
		/// Filled by getTaskList in the order the server sends tasks, each entry holding an id and
		/// a status; addTaskItem builds a row for every entry with id above 1, and closeInfo drops
		/// the claimed entry.
		/// </summary>
		private List<TaskAid> backList = new List<TaskAid>();//后台的任务列表
		private UIPanel uiPanelList;
		private GameObject goGrid;
		private bool isLoadData = false;
		private bool isReceiveSucced = false;
		private int taskId;
		private int score;//积分
		private int dou;//豆
		private int zheErgen;//着儿根
		private int task;//任务id
		private int taskEndNum = 1;//任务完成计数，从1开始是因为已经完成了任务1
		private GameObject tipMgs;
		private bool isTmUp;
		private GameObject parentOb;
		private GameObject panelSm;
		private int hallId = 4;
		private int model = 2;
		private string deskNum = "00000";
		private string message = string.Empty;
		
		/** 显示任务接受成功界面 */
		private GameObject infoWindow;
		private UILabel douNum;
		private UILabel scoreNum;
		private UILabel zheErgenNum;
		private UISprite title;
		private bool isWhetherEntry = false;
		private bool noWhetherEntry = false;
		private bool isEntry = false;
		private bool isPass =false;
		private bool isFailed =false;

		GameObject EnterWindow;
		UILabel InfoMession;
		GameObject buttonOK;
		GameObject buttonNO;
		GameObject buttonSure;
		// Use this for initialization
		void Start ()
		{
			// Every button sound under Anchor takes the saved volume; a saved sound setting of 1
			// mutes them, and any other value, including a missing key that GetInt reads as 0,
			// leaves them on.
			UIButtonSound[] tbs = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
			for (int i=0; i<tbs.Length; i++) {
				tbs[i].volume=PlayerPrefs.GetFloat("soundValue");
				if(PlayerPrefs.GetInt("sound")==1){
					tbs[i].enabled=false;
				}else{
					
					tbs[i].enabled=true;
				}
			}
						/*
						获得滑动列表组件
						*/
			uiPanelList = GameObject.Find ("PanelList").GetComponent<UIPanel> ();
			// Both factors are the screen size over a 588 by 378 reference; on a 1176 by 756
			// screen both are 2, so the clip width becomes 900000 and the height 440000.
			float w = Screen.width / 588f;
			float h = Screen.height / 378f;
			Debuger.Log(Screen.width+" "+Screen.height);
			uiPanelList.clipRange = new Vector4 (0,20000f*-1*h,450000*w,220000f*h);
			goGrid = GameObject.Find("GoGrid");

			// GameObject.Find only returns active objects, so each panel and button is looked up
			// while still active and only then hidden; later code shows them again through these
			// cached references.
			tipMgs = GameObject.Find("TipMsg");
			panelSm=GameObject.Find("PanelSm");

			tipMgs.SetActive(false);
			panelSm.SetActive(false);
			
			infoWindow = GameObject.Find("InfoWindow");
			douNum = GameObject.Find("dou_Lable").GetComponent<UILabel>();
			scoreNum = GameObject.Find("score_Lable").GetComponent<UILabel>();
			zheErgenNum = GameObject.Find("zheErgen_Lable").GetComponent<UILabel>();
			title =  GameObject.Find ("title_sprite").GetComponent<UISprite>();
			infoWindow.SetActive(false);

			EnterWindow = GameObject.Find ("EnterWindow");
			InfoMession =GameObject.Find ("EnterWindow/InfoMession").GetComponent<UILabel>();

			
			buttonOK=GameObject.Find ("Button_ok");
			buttonNO=GameObject.Find ("Button_no");
			buttonSure=GameObject.Find ("Button_sure");
			EnterWindow.SetActive(false);

			getTaskList();
		}
		
		void Update ()
		{

			if (isLoadData) {
				addTaskItem();
				isLoadData = false;
			}
			// The flag stays set until closeInfo clears it, so the popup labels are rewritten
			// every frame; a task value of 3 selects the title sprite "g3".
			if (isReceiveSucced) {
				infoWindow.SetActive(true);
				douNum.text = "+"+dou;
				scoreNum.text = "+"+score;
				zheErgenNum.text = "+"+zheErgen;
				title.spriteName ="g"+task;
			}
			
			goGrid.GetComponent<UIGrid>().repositionNow=true;
			if (Input.GetKeyDown(KeyCode.Escape)){
				Application.LoadLevel("Sc0003");
			}


			// Whether-entry replies: an OK code goes on to goDaPai, an already-seated reply offers
			// the cancel and confirm buttons, and any other code shows the message with only the
			// OK button.
			if (isWhetherEntry) {
				isWhetherEntry = false;
				goDaPai();
			}

			if (noWhetherEntry) {
				noWhetherEntry = false;
				EnterWindow.SetActive(true);
				InfoMession.text=message;
				buttonOK.SetActive(true);
				buttonNO.SetActive(false);
				buttonSure.SetActive(false);
			}



			if (isEntry) {
				isEntry = false;
				EnterWindow.SetActive(true);
				InfoMession.text=message;
				buttonOK.SetActive(false);
				buttonNO.SetActive(true);
				buttonSure.SetActive(true);
			}
			
			if (isPass) {
				isPass = false;
				//转换场景
				AppData.sceneName="Sc0003";
				Application.LoadLevel("Sc0005");
			}
			
			if (isFailed) {
				isFailed = false;
				//消息框提示
				EnterWindow.SetActive(true);
				InfoMession.text=message;
				buttonOK.SetActive(true);
				buttonNO.SetActive(false);
				buttonSure.SetActive(false);
			}
		}
		
		private void OnGetPrize(GameObject it){
			Debuger.Log("====taskid:"+it.name.Substring("Button".Length));
			// The id is the button name after "Button", as set in addTaskItem, so "Button7" gives
			// 7. Only a row whose icon is "lb1", the completed state, sends a claim; an
			// in-progress row opens Sc0041 instead, remembering this scene so it can come back.
			taskId = int.Parse(it.name.Substring("Button".Length));
			Debuger.Log(it.GetComponentInChildren<UISprite>().spriteName);
			//back list 0为可点击 1为已完成 2为领取已过
			if(it.GetComponentInChildren<UISprite>().spriteName.Equals("lb1")){
			ReceiveTask();
				}
			else {
				AppData.sceneName=Application.loadedLevelName;
				Application.LoadLevel("Sc0041");
			}
		}
		
		private void OnGoHome(){
			Application.LoadLevel("Sc0003");
		}
		
		private void OnHelp(){
			if(panelSm.activeSelf){
				panelSm.SetActive(false);
			}else{
				panelSm.SetActive(true);
			}
		}
		
		private void helpWindowHidden(){
			panelSm.SetActive(false);
		}
		
		#region 关闭了领取后的信息弹窗
		private void closeInfo(){
			infoWindow.SetActive(false);
			// The row is found through the button named by the stored taskId, so this must run
			// while that button still exists and before another claim changes taskId.
			taskEndNum++;
			//是grid 下的items孩子，而不是 it(button)的父亲
			parentOb = GameObject.Find ("Button"+taskId).transform.parent.gameObject;
			// Removed by task id, not by the row's index, since each removal shifts later entries down.
			backList.RemoveAll(t => t.id == taskId);
			Destroy(parentOb);
			isReceiveSucced=false;
		}
		#endregion

		private void closeEnter(){
			EnterWindow.SetActive(false);
		}

		private void enter(){
			//消息框提示确认响应事件 转场
			AppData.sceneName=Application.loadedLevelName;
			Application.LoadLevel("Sc0041");
			EnterWindow.SetActive(false);
		}

		#region 首先生成N个任务列表
		/// <summary>
		/// Each row reads its text from the local task table at position id-1, so ids are 1-based:
		/// id 5 uses entry 4. Rows are named by list index, so a skipped entry leaves its index
		/// unused.
		/// </summary>
		private void addTaskItem(){
			ArrayList allTaskList = InitDataUtil.readTask();
			// This local hides the int field task inside the method, as the loop's taskId hides
			// the field taskId.
			TaskAid task =new TaskAid();
			//获得item list
			for (int i=0;i<backList.Count;i++) {//i表示显示数量
				if(backList[i].id>1){
					GameObject ob = (GameObject)Instantiate(Resources.Load("Sc0037/TaskItem"));
					ob.name = "TaskItem"+i;
					ob.transform.parent=GameObject.Find("GoGrid").transform;
					GameObject actOb = GameObject.Find(ob.name);
					actOb.transform.localPosition = new Vector3(0,0,0);
					actOb.transform.localScale = new Vector3(1,1,1);
					//初始化
					UILabel gold = actOb.GetComponentsInChildren<UILabel>()[0];
					UILabel msg = actOb.GetComponentsInChildren<UILabel>()[1];
					UILabel state = actOb.GetComponentsInChildren<UILabel>()[2];
					UISprite stateIcon = actOb.GetComponentsInChildren<UISprite>()[1];
					UIButton buttonRec = actOb.GetComponentsInChildren<UIButton>()[0];
					int taskId = backList[i].id;
					buttonRec.name = "Button"+taskId;
					buttonRec.GetComponent<UIButtonMessage>().target=GameObject.Find("Camera");
					task=(TaskAid)allTaskList[taskId-1];
					msg.text = task.desc;
					gold.text="奖"+task.goldCnt+"豆豆 "+task.jiFen+"积分 “"+task.zheergen+"”称号";

					// Status 0 is in progress, 1 is completed and claimable, and any other value
					// is treated as claimed, with the button's collider off so it takes no clicks.
					if(backList[i].status==0){//进行中
						state.text="进行中";
						stateIcon.spriteName="goTask";
					}
					else if(backList[i].status==1){//已完成
						state.text="已完成";
						state.color=new Color(100,0,0);
						stateIcon.spriteName="lb1";
					}else{//已领取
						state.text="已领取";
						stateIcon.spriteName="lb2";
						buttonRec.GetComponent<BoxCollider>().enabled=false;
					}
				}
			}
			//重排对象
			goGrid.GetComponent<UIGrid>().repositionNow=true;
		}
		#endregion

		#region 从后台获得数据
		/// <summary>
		/// On an OK code with a taskArr, every element's id and status is appended and isLoadData
		/// raised; any other reply leaves the list unchanged and shows nothing. An exception while
		/// sending is shown through message and isFailed.
		/// </summary>
		private void getTaskList(){
			try
			{
				pclient = PomeloClientUtils.getPclient();

				JsonObject taskObject = new JsonObject();
				taskObject.Add("playerId", AppData.playerId);
				pclient.request("area.custHandler.getTask", taskObject, delegate(JsonObject data) {
					string str =data.ToString();
					Debuger.Log(str);
					JsonData tasklist = JsonMapper.ToObject(str);
					int code = (int)tasklist["code"];
					if(code==Code.OK){
					  JsonData taskArr = tasklist["taskArr"];//这里只是所有的任务列表
						if(taskArr!=null){
							int id=0;
							int task_stutas=0;
							TaskAid taskaid=new TaskAid();
							for(int i=0;i<taskArr.Count;i++){
								JsonData item = JsonMapper.ToObject(taskArr[i].ToJson());//任务列表的详情
								id = (int)item["id"];
								task_stutas=(int)item["status"];
								taskaid=new TaskAid(id,task_stutas);
								backList.Add(taskaid);
							}
							isLoadData = true;
						}
					}
					return;
				});
			} catch (Exception e) {
				message=e.Message;
				isFailed=true;
			}
			
		}
		#endregion

		#region 发送taskId至后台, 接受金币,  查看是否发送成功
		/// <summary>
		/// Claims the reward for the taskId picked in OnGetPrize; an OK reply's score, douNum,
		/// zheErgen and task values feed the popup Update shows.
		/// </summary>
		private void ReceiveTask(){
			try {
				pclient = PomeloClientUtils.getPclient();
				
				JsonObject taskObject = new JsonObject();
				taskObject.Add("taskId", taskId);
				taskObject.Add("playerId", AppData.playerId);
				pclient.request("area.custHandler.receiveTask", taskObject, delegate(JsonObject data) {
					string str =data.ToString();
					Debuger.Log(str);
					JsonData receive = JsonMapper.ToObject(str);
					int code = (int)receive["code"];
					if(code==Code.OK){
						//更新金币
						score = (int)receive["score"];
						dou = (int)receive["douNum"];
						zheErgen = (int)receive["zheErgen"];
						task = (int)receive["task"];
						// The popup values are only filled on success; a refused claim shows
						// nothing.
						isReceiveSucced=true;
					}
					return;
				});
			} catch (Exception e) {
				message=e.Message;
				isFailed=true;
			}
		}
		#endregion
		
#region 去碰庄
		/// <summary>
		/// Joins a table in hallId with model and deskNum. When changeFlag equals Code.OK it enters
		/// the area and then the desk; otherwise it goes straight to the desk with zpFlag 1. Either
		/// desk reply puts its info in message and raises isPass or isFailed; a non-OK code from
		/// changeArea or entryArea raises no flag.
		/// </summary>
		private void goDaPai(){
			try {
				pclient = PomeloClientUtils.getPclient();
				
				JsonObject data = new JsonObject();
				data.Add("targetHid", hallId);//当前所在大厅
				pclient.request("area.playerHandler.changeArea", data, delegate(JsonObject datahall) {
					string str2 =datahall.ToString();
					Debuger.Log(str2);
					JsonData hall = JsonMapper.ToObject(str2);
					int code2 = (int)hall["code"];
					if (code2==Code.OK) {
						int changeFlag=(int)hall["changeFlag"];//是否是换大厅
						if(changeFlag==Code.OK){//换大厅
							JsonObject em = new JsonObject();//进入大厅
							pclient.request("area.playerHandler.entryArea", em, delegate(JsonObject empty) {
								JsonData enter = JsonMapper.ToObject(empty.ToString());
								int code = (int)enter["code"];
								if (code==Code.OK) {
									pclient = PomeloClientUtils.getPclient();//寻找空的位置并坐下
									JsonObject emptyData = new JsonObject();//进入桌子
									emptyData.Add("hallId", hallId);
									emptyData.Add("model",model );
									emptyData.Add("deskNum",deskNum );
									pclient.request("area.playerHandler.entryDesk", emptyData, delegate(JsonObject data3) {
										JsonData desk = JsonMapper.ToObject(data3.ToString());
										message = desk["info"].ToString();
										int code3 = (int)desk["code"];
										if (code3==Code.OK) {
											isPass = true;
										} else {
											isFailed = true;
										}
										return;
									});
								}
								return;
							});
							
						}else{//换房间
							
							pclient = PomeloClientUtils.getPclient();//寻找空的位置并坐下
							JsonObject emptyData = new JsonObject();//进入桌子
							emptyData.Add("hallId", hallId);	
							emptyData.Add("model",model );
							emptyData.Add("deskNum",deskNum );
							emptyData.Add("zpFlag",1);
							pclient.request("area.playerHandler.entryDesk", emptyData, delegate(JsonObject data3) {
								JsonData desk = JsonMapper.ToObject(data3.ToString());
								message = desk["info"].ToString();
								int code = (int)desk["code"];
								if (code==Code.OK) {
									isPass = true;
								} else {
									isFailed = true;
								}
								return;
							});
						}
					}
					return;
				});
			} catch (Exception e) {
				message=e.Message;
				isFailed=true;
			}
		}
#endregion

		#region 首先判断在哪个大厅,是否还在房间中
		/// <summary>
		/// An OK reply leads to goDaPai on the next frame. Code 100 means already seated, so the
		/// reply's hallId, model and deskNum replace the fields for goDaPai to use and the confirm
		/// buttons are offered; any other code shows the info text.
		/// </summary>
		private void whetherEntry(){
			try {
				pclient = PomeloClientUtils.getPclient();
				
				JsonObject data = new JsonObject();
				data.Add("hallId", hallId);
				data.Add ("playerId",AppData.playerId);
				pclient.request("area.playerHandler.whetherEntry", data, delegate(JsonObject data2) {
					string str =data2.ToString();
					Debuger.Log(str);
					JsonData whether =JsonMapper.ToObject(str);
					int code = (int)whether["code"];
					if (code==Code.OK) {
						isWhetherEntry = true;
					}else{
						if(code==100){//已在房间
							message=whether["info"].ToString();
							hallId=int.Parse(whether["hallId"].ToString());
							model=int.Parse(whether["model"].ToString());
							deskNum=whether["deskNum"].ToString();
							isEntry=true;
						}else{
							message=whether["info"].ToString();
							noWhetherEntry=true;
						}
					}
					return;
				});
			} catch (Exception e) {
				message=e.Message;
				isFailed=true;
			}
		}
#endregion
	}
}
