/*
 * Shows the player's list of server notices and sends each one to its matching action. Start reads
 * the sound settings and UI references, then getHint asks the server for the notices. Each server
 * callback only sets a field, and Update turns those fields into rows, popups or scene loads on a
 * later frame. Each row's GameObject name encodes its index, its notice type and an optional
 * suffix, which toScenes and onReject parse back when a row button is pressed. Reject
 * confirmations pass through OutWindow and rejectType to onOk, and a successful reject reloads
 * this scene so the list is fetched again.
 */
using UnityEngine;
using System.Collections;
using Pomelo.DotNetClient;
using Lantatix.Utils;
using SimpleJson;
using LitJson;
using Lantatix.Model;
using Lantatix.Sc0006;
using Lantatix.Sc0361;
using Lantatix.Sc0003;
using Lantatix.Sc0043;
namespace Lantatix.Sc0008
{
	public class WaringHint : MonoBehaviour {
		private PomeloClient pclient;
		private UIPanel panelList;
		/// <summary>
		/// Filled with Hint objects by getHint's callback and read once by Update after isOk is
		/// set.
		/// </summary>
		private ArrayList hintArr = new ArrayList();
		private bool isOk = false;
		/// <summary>
		/// Trade number picked in onReject and sent by updRecharge after confirmation; as a static
		/// field it keeps its value across reloads of this scene.
		/// </summary>
		private static string tradeNo=string.Empty;
		
		private UIGrid goGrid;
		
		private UILabel noInfo;
		
		private  string downUrl;
		
		private bool isChat=false;
		
		private bool isUpdateOk = false;
		
		private GameObject OutWindow;
		
		private UILabel outInfo;
		
		/// <summary>
		/// 5, 6 or 8 as chosen in onReject; it stays 0 until a reject button is pressed.
		/// </summary>
		private int rejectType;
		
		private bool getPrizeOK = false;
		
		/// <summary>
		/// Server info text that InfoWindow shows after a prize or desk request.
		/// </summary>
		private string message = string.Empty;
		
		/// <summary>
		/// These three are set by whetherEntry's callback; only isWhetherEntry leads anywhere in
		/// Update, where the other two are just cleared.
		/// </summary>
		private bool isWhetherEntry = false;
		
		private bool noWhetherEntry = false;
		
		private bool isEntry = false;
		
		/// <summary>
		/// Hall, model and desk that goDaPai sends; whetherEntry overwrites them with the server's
		/// values when it answers code 100.
		/// </summary>
		private int hallId =4;
		
		private int model =2;
		
		private string deskNum="00000";
		
		private bool isPass =false;
		
		private bool isFailed =false;
		
		private GameObject InfoWindow;
		
		private UILabel InfoMessage;
		
	
		void Start () {
			// Every button sound under Anchor takes the stored volume and is muted when the stored
			// sound flag is 1.
			UIButtonSound[] uiButtonSound = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
			for(int i=0;i<uiButtonSound.Length;i++){
				uiButtonSound[i].volume=PlayerPrefs.GetFloat("soundValue");
				if(PlayerPrefs.GetInt("sound")==1){
					uiButtonSound[i].enabled=false;
				}else{
					uiButtonSound[i].enabled = true;
				}
			}
			
			panelList = GameObject.Find("PanelList").GetComponent<UIPanel>();
			// Scale factors against a 626 by 356 reference screen; on a 1252 by 712 screen both
			// are 2, so the clip range doubles.
			float wv = Screen.width / 626f;
			float hv = Screen.height / 356f;
			panelList.clipRange = new Vector4 (0f, -21000f * wv, 800000f*wv, 205000f * hv);
			
			goGrid = GameObject.Find("hint").GetComponent<UIGrid>();
			
			noInfo = GameObject.Find("noInfo").GetComponent<UILabel>();
			
			OutWindow = GameObject.Find("OutWindow");
			
			outInfo = GameObject.Find("outInfo").GetComponent<UILabel>();
			// GameObject.Find does not return inactive objects, so both popups and their labels
			// are found first and hidden afterwards.
			OutWindow.SetActive(false);
			
			InfoWindow = GameObject.Find("InfoWindow");
			InfoMessage = GameObject.Find("InfoMessage").GetComponent<UILabel>();
			InfoWindow.SetActive(false);
			// The notices are requested last, after every UI reference that Update uses for the
			// reply is in place.
			getHint();
		}
		
		
		void Update () {
			if(isOk){
				// The flag is cleared first, so the rows are built only once per reply.
				isOk = false;
				if(hintArr.Count<=0){
					noInfo.enabled = true;
				}else{
					
					for(int i=0;i<hintArr.Count;i++){
						
						
						GameObject tmpHint = (GameObject)Instantiate(Resources.Load("Sc0008/hint"));
						string[] tmpArr = ((Hint)hintArr[i]).content.Split('@');
						if(tmpArr.Length>1){
							// The index prefix keeps names unique, so the GameObject.Find calls
							// below reach this row; e.g. hint 2 of type 8 with content
							// "Pay?@abc&18" is named "2#8@abc&18", and only the piece after the
							// first '@' is kept.
							tmpHint.name = i+"#"+((Hint)hintArr[i]).type+"@"+tmpArr[1];
						}else{
							tmpHint.name = i+"#"+((Hint)hintArr[i]).type.ToString();
						}
						
						tmpHint.transform.parent = GameObject.Find("hint").transform;
						GameObject tmpHintObj = GameObject.Find(tmpHint.name);
						tmpHintObj.transform.localPosition = new Vector3(0f,0f,-1f);
						tmpHintObj.transform.localScale = new Vector3(1f,1f,1f);
						// Row numbers are digit sprites. For i=0 one sprite shows "1". From i=9
						// on, two sprites are used: for i=11 the number 12 shows as "1" and "2",
						// and the first sprite moves 6 units left.
						if(i<9){
							GameObject.Find(tmpHint.name+"/NumObj/num").GetComponent<UISprite>().spriteName=(i+1).ToString();
							GameObject.Find(tmpHint.name+"/NumObj/num1").GetComponent<UISprite>().enabled=false;
						}else if(i>=9){
							GameObject.Find(tmpHint.name+"/NumObj/num").transform.localPosition=new Vector3(-6f,0f,0f);
							GameObject.Find(tmpHint.name+"/NumObj/num").GetComponent<UISprite>().spriteName=((i+1)/10).ToString();
							GameObject.Find(tmpHint.name+"/NumObj/num1").GetComponent<UISprite>().spriteName=((i+1)%10).ToString();
						}
						// The label shows only the text before the first '@'.
						GameObject.Find(tmpHint.name+"/Label").GetComponent<UILabel>().text = ((Hint)hintArr[i]).content.Split('@')[0];
						GameObject.Find(tmpHint.name+"/skip").GetComponent<UIButtonMessage>().target = GameObject.Find("Camera");
						GameObject.Find(tmpHint.name+"/reject").GetComponent<UIButtonMessage>().target = GameObject.Find("Camera");
						// Button captions by type: 4 reads "update now", 5 and 6 "view" and
						// "ignore", 8 "pay" and "refuse", 9 and 10 "go do task", 11 and 12 "claim
						// task reward".
						if(((Hint)hintArr[i]).type==4){
							GameObject.Find(tmpHint.name+"/skip").GetComponent<UILabel>().text ="立即更新";
						}
						if(((Hint)hintArr[i]).type==5||((Hint)hintArr[i]).type==6){
							GameObject.Find(tmpHint.name+"/skip").GetComponent<UILabel>().text ="查看";
							GameObject.Find(tmpHint.name+"/reject").GetComponent<UILabel>().text =" 忽略";
						}
						if(((Hint)hintArr[i]).type==8){
							GameObject.Find(tmpHint.name+"/skip").GetComponent<UILabel>().text ="支付";
							GameObject.Find(tmpHint.name+"/reject").GetComponent<UILabel>().text =" 拒绝";
						}
						if(((Hint)hintArr[i]).type==9||((Hint)hintArr[i]).type==10){
							GameObject.Find(tmpHint.name+"/skip").GetComponent<UILabel>().text ="去做任务";
						}
						if(((Hint)hintArr[i]).type==11||((Hint)hintArr[i]).type==12){
							GameObject.Find(tmpHint.name+"/skip").GetComponent<UILabel>().text ="任务领奖";
						}
						// Only types 5, 6 and 8 keep a reject button, and these are the types
						// onReject handles.
						if(((Hint)hintArr[i]).type!=8&&((Hint)hintArr[i]).type!=5&&((Hint)hintArr[i]).type!=6){
							GameObject.Find(tmpHint.name+"/reject").SetActive(false);
						}
					}
					goGrid.GetComponent<UIGrid>().repositionNow = true;
					 noInfo.enabled = false;
					 // Dragging is turned on only when there are more than seven rows.
					 if(hintArr.Count<=7){
						 GameObject.Find("PanelList").GetComponent<UIDraggablePanel>().enabled=false;
					 }else{
						 GameObject.Find("PanelList").GetComponent<UIDraggablePanel>().enabled=true;
					 }
				}
			}
			
			if(isChat){
				isChat = false;
				AppData.sceneName = Application.loadedLevelName;
				Application.LoadLevel("Sc0006");
			}
			if(isUpdateOk){
				isUpdateOk = false;
				// Reloading runs Start again, which fetches the updated notice list.
				Application.LoadLevel("Sc0008");
			}
			
			if(Input.GetKeyDown(KeyCode.Escape)){
				Application.LoadLevel("Sc0003");
			}
			if(getPrizeOK){
				getPrizeOK = false;
				InfoWindow.SetActive(true);
				InfoMessage.text = message;
			}
			if(isWhetherEntry){
				isWhetherEntry = false;
				goDaPai();
			}
			// For these two flags the stored message is never shown.
			if(noWhetherEntry){
				noWhetherEntry = false;
			}
			if(isEntry){
				isEntry = false;
			}
			if(isPass){
				isPass = false;
				// Unlike the chat path, the stored scene name is fixed to Sc0003 before Sc0005
				// loads.
				AppData.sceneName ="Sc0003";
				Application.LoadLevel("Sc0005");
			}
			if(isFailed){
				isFailed = false;
				InfoWindow.SetActive(true);
				InfoMessage.text = message;
			}
		}
		
		private void onBack(){
			Application.LoadLevel("Sc0003");
		}
		private void toScenes(GameObject obj){
			string tmpName = obj.transform.parent.name;
			string[] tmpNameArr = tmpName.Split('@');
			string[] typeArr = tmpNameArr[0].Split('#');
			int type = int.Parse(typeArr[1]);
			
			// Stored before every branch, including the ones that wait for a server reply or stay
			// on this scene.
			AppData.sceneName = Application.loadedLevelName;

			if(type==1){
				MainPanel.isChouj = true;
				ChouJiang.drawType=0;
				Application.LoadLevel("Sc0043");
			}else if(type==2){
				Application.LoadLevel("Sc0037");
			}else if(type==3){
				Application.LoadLevel("Sc0007");
			}else if(type==4){
				downloadRes();
			}else if(type==5){
				// menuType 1 goes with friends and 2 with strangers, the same split the reject
				// prompts use for these types.
				IniFriendData.menuType = 1;
				getChatAll();
			}else if(type==6){
				IniFriendData.menuType = 2;
				getChatAll();
			}else if(type==7){
				Application.LoadLevel("Sc0009");
			}else if(type==8){
				// The suffix is "tradeNo&amount"; e.g. "2#8@abc&18" sets Recharge.tradeNo to "abc"
				// and Recharge.type to 2. Amounts other than 6, 18, 30 and 88 leave Recharge.type
				// as it was, and with no suffix Sc0361 still loads with Recharge unchanged.
				if(tmpNameArr.Length>1){
					if(int.Parse(tmpNameArr[1].Split('&')[1])==6){
						Recharge.type = 1;
					}else if(int.Parse(tmpNameArr[1].Split('&')[1])==18){
						Recharge.type = 2;
					}else if(int.Parse(tmpNameArr[1].Split('&')[1])==30){
						Recharge.type = 3;
					}else if(int.Parse(tmpNameArr[1].Split('&')[1])==88){
						Recharge.type = 4;
					}
					Recharge.tradeNo = tmpNameArr[1].Split('&')[0];
				}
				Application.LoadLevel("Sc0361");
			}else if(type==9){
				Application.LoadLevel("Sc0041");
			}else if(type==10){
				Application.LoadLevel("Sc0009");
			}else if(type==11){
				getTaskPrize(1);
			}else if(type==12){
				getTaskPrize(2);
			}
			
			
		}
		/// <summary>
		/// Types 5 and 6 ask before dismissing all friend or stranger messages, and type 8 asks
		/// before refusing a delegated payment. The choice is kept in rejectType for onOk, which runs
		/// when the dialog is confirmed.
		/// </summary>
		private void onReject(GameObject obj){
			string tmpName = obj.transform.parent.name;
			string[] tmpNameArr = tmpName.Split('@');
			string[] typeArr = tmpNameArr[0].Split('#');
			int type = int.Parse(typeArr[1]);
			if(type==5){
				OutWindow.SetActive(true);
				outInfo.text = "确定忽略全部好友信息？";
				rejectType = 5;
			}else if(type==6){
				OutWindow.SetActive(true);
				outInfo.text = "确定忽略全部陌生人信息？";
				rejectType = 6;
			}else if(type==8){
				// Taken from the row name's "@tradeNo&amount" suffix, which this branch requires
				// to be present.
				tradeNo = tmpNameArr[1].Split('&')[0];
				OutWindow.SetActive(true);
				outInfo.text = "确定拒绝此委托支付？";
				rejectType = 8;
			}
		}
		/// <summary>
		/// rejectType starts at 0, so confirming before any reject does nothing.
		/// </summary>
		void onOk(){
			if(rejectType==5){
				updFrinds();
			}else if(rejectType==6){
				updStranger();
			}else if(rejectType==8){
				updRecharge();
			}
		}
		/// <summary>
		/// Only hides the prompt; rejectType keeps its value until the next reject.
		/// </summary>
		void onNo(){
			OutWindow.SetActive(false);
		}
		/// <summary>
		/// Closing the info popup reloads this scene, which fetches the notice list again.
		/// </summary>
		private void closInfoWindow(){
			InfoWindow.SetActive(false);
			Application.LoadLevel("Sc0008");
		}
		/// <summary>
		/// Also stores the reply's downUrl and callUrl; callUrl goes to Recharge.callbackUrl for
		/// the payment scene.
		/// </summary>
		private void getHint(){
			try{
				pclient=PomeloClientUtils.getPclient();
				JsonObject param1 = new JsonObject();
				param1.Add("version",PomeloClientUtils.version);
				param1.Add("playerId",AppData.playerId);
				// The callback only fills hintArr and raises isOk; Update builds the rows.
				pclient.request("area.custHandler.getHint",param1,(JsonObject data) =>{
					string tmpCallback = data.ToString();
					Debuger.Log(tmpCallback);
					JsonData tmpJson1 = JsonMapper.ToObject(tmpCallback);
					int tmpCode = (int)tmpJson1["code"];
					// Any other code leaves hintArr empty, so Update shows noInfo.
					if(tmpCode==Code.OK){
						downUrl=(string)tmpJson1["downUrl"];
						Recharge.callbackUrl = (string)tmpJson1["callUrl"];
						JsonData hintArrJson = tmpJson1["hintArr"];
						for(int i=0;i<hintArrJson.Count;i++){
							// Each entry is parsed again from its own JSON text before its type
							// and content are read.
							JsonData tmpHintArrJson = JsonMapper.ToObject(hintArrJson[i].ToJson());
							int type = (int)tmpHintArrJson["type"];
							string content = (string)tmpHintArrJson["content"];
							Hint hint = new Hint(type,content);
							hintArr.Add(hint);
						}
					}
					// Raised on every reply, whatever its code, so Update always runs its list
					// step once.
					isOk = true;
				});
			}catch(System.Exception e){
				
			}
		}
		/// <summary>
		/// On success Update loads the chat scene; on failure the player stays here, with menuType
		/// already set by toScenes.
		/// </summary>
		private void getChatAll(){
			try{
				pclient=PomeloClientUtils.getPclient();
				JsonObject param1 = new JsonObject();
				param1.Add("playerId",AppData.playerId);
				pclient.request("area.friendsHandler.getChatAll",param1,(JsonObject data) =>{
					string tmpCallback = data.ToString();
					Debuger.Log(tmpCallback);
					JsonData tmpJson1 = JsonMapper.ToObject(tmpCallback);
					int tmpCode = (int)tmpJson1["code"];
					if(tmpCode==Code.OK){
						isChat =true;
					}else{
						
					}
				});
			}catch(System.Exception e){
				
			}
		}
		private void downloadRes(){
			StringUtil.UpdateVersion();
		}
		/// <summary>
		/// Refuses the delegated payment whose trade number onReject stored. On success Update
		/// reloads the scene; on failure OutWindow stays open.
		/// </summary>
		private void updRecharge(){
			try{
				pclient=PomeloClientUtils.getPclient();
				JsonObject param1 = new JsonObject();
				param1.Add("playerId",AppData.playerId);
				param1.Add("tradeNo",tradeNo);
				pclient.request("area.payHandler.updateEntrust",param1,(JsonObject data) =>{
					string tmpCallback = data.ToString();
					Debuger.Log(tmpCallback);
					JsonData tmpJson1 = JsonMapper.ToObject(tmpCallback);
					int tmpCode = (int)tmpJson1["code"];
					if(tmpCode==Code.OK){
						isUpdateOk = true;
					}else{
						
					}
				});
			}catch(System.Exception e){
				
			}
		}
		/// <summary>
		/// Dismisses all friend messages after a confirmed type 5 reject; success reloads the scene
		/// through isUpdateOk.
		/// </summary>
		private void updFrinds(){
			try{
				pclient=PomeloClientUtils.getPclient();
				JsonObject param1 = new JsonObject();
				param1.Add("playerId",AppData.playerId);
				pclient.request("area.friendsHandler.updateFrinds",param1,(JsonObject data) =>{
					string tmpCallback = data.ToString();
					Debuger.Log(tmpCallback);
					JsonData tmpJson1 = JsonMapper.ToObject(tmpCallback);
					int tmpCode = (int)tmpJson1["code"];
					if(tmpCode==Code.OK){
						isUpdateOk = true;
					}else{
						
					}
				});
			}catch(System.Exception e){
				
			}
		}
		/// <summary>
		/// Dismisses all stranger messages after a confirmed type 6 reject; success reloads the
		/// scene through isUpdateOk.
		/// </summary>
		private void updStranger(){
			try{
				pclient=PomeloClientUtils.getPclient();
				JsonObject param1 = new JsonObject();
				param1.Add("playerId",AppData.playerId);
				pclient.request("area.friendsHandler.updateStranger",param1,(JsonObject data) =>{
					string tmpCallback = data.ToString();
					Debuger.Log(tmpCallback);
					JsonData tmpJson1 = JsonMapper.ToObject(tmpCallback);
					int tmpCode = (int)tmpJson1["code"];
					if(tmpCode==Code.OK){
						isUpdateOk = true;
					}else{
						
					}
				});
			}catch(System.Exception e){
				
			}
		}
		/// <summary>
		/// prizeType is 1 for notice type 11 and 2 for type 12; the reply's text reaches InfoWindow
		/// through getPrizeOK.
		/// </summary>
		private void getTaskPrize(int prizeType){
			try{
				pclient=PomeloClientUtils.getPclient();
				JsonObject param1 = new JsonObject();
				param1.Add("playerId",AppData.playerId);
				param1.Add("prizeType",prizeType);
				pclient.request("area.custHandler.getTaskPrize",param1,(JsonObject data) =>{
					string tmpCallback = data.ToString();
					Debuger.Log(tmpCallback);
					JsonData tmpJson1 = JsonMapper.ToObject(tmpCallback);
					// Any code shows its info: the prize, or why it is refused.
					message = (string)tmpJson1["info"];
					getPrizeOK = true;
				});
			}catch(System.Exception e){
				
			}
		}
		/// <summary>
		/// Moves the player to hall hallId and seats them at deskNum with model. If changeArea
		/// answers OK and changeFlag equals Code.OK, entryArea must succeed before entryDesk is
		/// sent. Any other changeFlag goes straight to entryDesk with zpFlag 1. Only entryDesk's
		/// reply sets message and isPass or isFailed, so a failed changeArea or entryArea leaves
		/// the screen unchanged.
		/// </summary>
		private void goDaPai(){
			try{
				pclient=PomeloClientUtils.getPclient();
				JsonObject param1 = new JsonObject();
				param1.Add("targetHid",hallId);
				pclient.request("area.playerHandler.changeArea",param1,(JsonObject data) =>{
					string tmpCallback = data.ToString();
					Debuger.Log(tmpCallback);
					JsonData tmpJson1 = JsonMapper.ToObject(tmpCallback);
					int tmpCode = (int)tmpJson1["code"];
					if(tmpCode==Code.OK){
						int changeFlag = (int)tmpJson1["changeFlag"];
						if(changeFlag == Code.OK){
							JsonObject param = new JsonObject();
							pclient.request("area.playerHandler.entryArea",param,(JsonObject data2) =>{
								JsonData json2 = JsonMapper.ToObject(data2.ToString());
								int code2 = (int)json2[("code")];
								if(code2 == Code.OK){
									pclient=PomeloClientUtils.getPclient();
									JsonObject param2 = new JsonObject();
									param2.Add("hallId",hallId);
									param2.Add("model",model);
									param2.Add("deskNum",deskNum);
									pclient.request("area.playerHandler.entryDesk",param2,(JsonObject data3) =>{
										JsonData json = JsonMapper.ToObject(data3.ToString());
										message = (string)json[("info")];
										int code = (int)json[("code")];
										if(code == Code.OK){
											isPass = true;
										}else{
											isFailed = true;
										}
									});
								}
							});
						}else{
							pclient=PomeloClientUtils.getPclient();
							JsonObject param2 = new JsonObject();
							param2.Add("hallId",hallId);
							param2.Add("model",model);
							param2.Add("deskNum",deskNum);
							param2.Add("zpFlag",1);
							pclient.request("area.playerHandler.entryDesk",param2,(JsonObject data3) =>{
								JsonData json = JsonMapper.ToObject(data3.ToString());
								message = (string)json[("info")];
								int code = (int)json[("code")];
								if(code == Code.OK){
									isPass = true;
								}else{
									isFailed = true;
								}
							});
						}
						
					}else{
						
					}
				});
			}catch(System.Exception e){
				
			}
		}
		/// <summary>
		/// Asks whether the player may enter hall hallId. Code OK raises isWhetherEntry, and Update
		/// then calls goDaPai. Code 100 copies the server's hall, model and desk into the fields
		/// goDaPai sends. Any other code keeps only the info text.
		/// </summary>
		private void whetherEntry(){
			try{
				pclient=PomeloClientUtils.getPclient();
				JsonObject param1 = new JsonObject();
				param1.Add("hallId",hallId);
				param1.Add("playerId",AppData.playerId);
				pclient.request("area.playerHandler.whetherEntry",param1,(JsonObject data) =>{
					string tmpCallback = data.ToString();
					Debuger.Log(tmpCallback);
					JsonData tmpJson1 = JsonMapper.ToObject(tmpCallback);
					int tmpCode = (int)tmpJson1["code"];
					if(tmpCode==Code.OK){
						isWhetherEntry = true;
					}else{
						if(tmpCode == 100){
							isEntry = true;
							message = (string)tmpJson1["info"];
							hallId = (int)tmpJson1["hallId"];
							model = (int)tmpJson1["model"];
							deskNum = (string)tmpJson1["deskNum"];
						}else{
							noWhetherEntry = true;
							message = (string)tmpJson1["info"];
						}
					}
				});
			}catch(System.Exception e){
				
			}
		}
	}
}
