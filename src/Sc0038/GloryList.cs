/*
 * Lists the titles the player owns as a grid of sprites and lets the player make one the current
 * title. Start caches the scene objects and requests the list; the callback stores the ids and
 * raises isLoadData, and Update builds the rows once. Tapping a row's button opens the help panel
 * with that title's description and keeps its id in glid. OnSetGlory sends that id, and a
 * successful reply makes Update hide the set button and show the server's text.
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
namespace Lantatix.Sc0038 {
	public class GloryList : MonoBehaviour
	{
		private PomeloClient pclient;
		/// <summary>
		/// Title ids from getAchieve, in reply order; each becomes one row, and its id names the
		/// button and the sprite.
		/// </summary>
		private List<int> backList = new List<int>();//后台的
		private UIPanel uiPanelList;
		private GameObject goGrid;
		private bool isLoadData =false;
		private GameObject panelSm;
		private UILabel labelGsm;
		private GameObject gsmOb;
		
		private string infoStr = string.Empty;
		private int glid;//点击的id
		private bool isSetGlorySucceed=false;
		private GameObject setButtonOb;
		// Use this for initialization
		void Start ()
		{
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
			uiPanelList = GameObject.Find ("PanelGloryList").GetComponent<UIPanel> ();
			//计算实际的offset值
			float w = Screen.width / 606f;
			// Both factors are the screen size over a 606 by 397 reference and scale the clip
			// area's offset and extents.
			float h = Screen.height / 397f;
			uiPanelList.clipRange = new Vector4 (0,24500f*-1*h,450000*w,238000f*h);
			goGrid = GameObject.Find ("GoGrid");
			Debuger.Log(Screen.width+" "+Screen.height);
			panelSm=GameObject.Find("PanelSm");
			labelGsm = GameObject.Find("Label_gsm").GetComponent<UILabel>();
			gsmOb = GameObject.Find("Label_gsm");
			setButtonOb=GameObject.Find("SetButton");
			panelSm.SetActive(false);
			
			getGloryList();
		}
		
		void Update ()
		{
			if (isLoadData) {
				addGloryItem();
				// Twelve or fewer rows turn the grid's collider off; thirteen or more turn it on.
				if(backList.Count<13){//关闭了移动问题
					goGrid.GetComponent<BoxCollider>().enabled=false;
				}else{
					goGrid.GetComponent<BoxCollider>().enabled=true;
				}
				isLoadData = false;
			}
			
			if (isSetGlorySucceed) {
				// Hides the set button and moves the label down to show the reply text; OnShowSm
				// undoes both when the panel opens again.
				setButtonOb.SetActive(false);
				labelGsm.text=infoStr;
				gsmOb.transform.localPosition = new Vector3(0,-20,-2);
				isSetGlorySucceed=false;
			}
			
			if (Input.GetKeyDown(KeyCode.Escape)){
				Application.LoadLevel("Sc0003");
			}
		}
		
		private void OnShowSm(GameObject it){
			if(panelSm.activeSelf){//如果是激活的
				panelSm.SetActive(false);
			}else{
				panelSm.SetActive(true);
				setButtonOb.SetActive(true);
				gsmOb.transform.localPosition = new Vector3(0,0,-2);
				ArrayList allTaskList = InitDataUtil.readTask();
				// The title id comes from the button name "Button_gl<id>" set in addGloryItem. Its
				// description is read from the same 1-based task table, entry id-1.
				glid = int.Parse(it.name.Substring("Button_gl".Length));
				labelGsm.text = ((TaskAid)allTaskList[glid-1]).desc;
			}
		}
		
		private void OnGoHome(){
			Application.LoadLevel("Sc0003");
		}
		
		/// <summary>
		/// The waiting text stays if the reply's code is not OK, since only an OK reply raises
		/// isSetGlorySucceed.
		/// </summary>
		private void OnSetGlory(){
			Debuger.Log("glory=="+glid);
			labelGsm.text="正在设置，请稍后……";
			ServiceSetGlory();
		}
		
		#region 首先生成N个荣耀列表
		private void addGloryItem(){
			//获得item list
			for (int i=0;i<backList.Count;i++) {//i表示显示数量
				GameObject ob = (GameObject)Instantiate(Resources.Load("Sc0038/GloryItem"));
				// Rows are named gi1 to giN, one-based from list position.
				ob.name = "gi"+(i+1);
				ob.transform.parent=GameObject.Find("GoGrid").transform;
				GameObject actOb = GameObject.Find(ob.name);
				actOb.transform.localPosition = new Vector3(0,0,0);
				actOb.transform.localScale = new Vector3(1,1,1);
				//初始化
				UISprite glory = actOb.GetComponentsInChildren<UISprite>()[0];
				glory.transform.gameObject.AddComponent("UIDragPanelContents");//这是添加多少称号的页面，使它响应drag panel
				UIButton buttonRec = actOb.GetComponentsInChildren<UIButton>()[0];//"+"的按钮
				buttonRec.GetComponent<UIButtonMessage>().target=GameObject.Find("Camera");
				// OnShowSm reads the title id back from this name.
				buttonRec.name = "Button_gl"+backList[i];
				glory.spriteName = "g"+backList[i];
				// The sprite's scale is set to its atlas entry's outer width and height, so it
				// takes that entry's pixel size.
				glory.transform.localScale = new Vector3(glory.atlas.GetSprite(glory.spriteName).outer.width,glory.atlas.GetSprite(glory.spriteName).outer.height,1);
			}
			//重排对象
			goGrid.GetComponent<UIGrid>().repositionNow=true;
		}
		#endregion
		
#region 从后台获得数据
		/// <summary>
		/// On an OK code with an achieveArr, every id is appended and isLoadData raised; any other
		/// reply or an exception leaves the grid empty with no message.
		/// </summary>
		private void getGloryList(){
			try
			{
				pclient = PomeloClientUtils.getPclient();

				JsonObject jsonObject = new JsonObject();
				jsonObject.Add("playerId", AppData.playerId);
				pclient.request("area.custHandler.getAchieve", jsonObject, delegate(JsonObject data) {
					//data就是后台返回来的称号列表
					string str =data.ToString();
					Debuger.Log(str);
					JsonData achieve = JsonMapper.ToObject(str);
					int code = (int)achieve["code"];
					if(code==Code.OK){
					  JsonData achieveArr = achieve["achieveArr"];
						if(achieveArr!=null){
							int hid=0;

							for(int i=0;i<achieveArr.Count;i++){
								JsonData item = JsonMapper.ToObject(achieveArr[i].ToJson());//称号列表的详情
								hid = (int)item["id"];
								backList.Add(hid);
							}
							isLoadData = true;
						}
					}
					return;
				});
			} catch (Exception e) {
			}
			
		}
#endregion
		
#region 发送glory id 至后台
		/// <summary>
		/// Sends glid from the last opened title together with playerId; an OK reply's info text is
		/// kept for Update to show.
		/// </summary>
		private void ServiceSetGlory(){
			try {
				pclient = PomeloClientUtils.getPclient();
				
				JsonObject jsonObject = new JsonObject();
				//把选择的称号id发送给后台
				jsonObject.Add("honourId", glid);
				jsonObject.Add("playerId", AppData.playerId);
				pclient.request("area.custHandler.updateHonour", jsonObject, delegate(JsonObject data) {
					string str =data.ToString();
					Debuger.Log(str);
					JsonData honour = JsonMapper.ToObject(str);
					int code = (int)honour["code"];
					if(code==Code.OK){
						infoStr=honour["info"].ToString();
						isSetGlorySucceed=true;
					}
					return;
				});
			} catch (Exception e) {
			}
		}
#endregion

		private void Share(){
			StringUtil.ShareMethod();
		}
	}
}
