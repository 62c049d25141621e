/*
 * Drives a Unity friends screen with three tabs (friends, strangers waiting for an answer, and
 * search results), a chat panel and a gift window, all backed by requests on a Pomelo client. Each
 * reply callback only parses the JSON into a list or a few fields and raises a flag; Update polls
 * those flags every frame and does the UI work, such as building rows from prefabs or opening the
 * notice window. The static menuType picks which list and grid the row handlers use, and Awake
 * reads it to open the matching tab. Rows carry their friend id at the end of their button names,
 * which the handlers parse back. The notice window's confirm button is re-bound by function name
 * to the add or the delete confirmation step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pomelo.DotNetClient;
using SimpleJson;
using Lantatix.Utils;
using Lantatix.Model;

namespace Lantatix.Sc0006 {
	/// <summary>
	/// Several private handlers here have no callers in this class; buttons reach them through
	/// UIButtonMessage by name, so their names must match the functionName strings set on the
	/// prefabs or below.
	/// </summary>
	public class IniFriendData : MonoBehaviour {

		/// <summary>
		/// Fetched again from PomeloClientUtils right before each request instead of being kept
		/// from an earlier one.
		/// </summary>
		private PomeloClient pclient;

		/// <summary>
		/// Parents of the row objects for tabs 1, 2 and 3. A tab's rows are destroyed before a
		/// reload or an add or delete request, then rebuilt from the matching list.
		/// </summary>
		private GameObject goGrid1;

		private GameObject goGrid2;

		private GameObject goGrid3;


		/// <summary>
		/// Scroll panels of the three tabs; the tab handlers leave only the current tab's panel
		/// active.
		/// </summary>
		public static GameObject goPanelList1;

		public static GameObject goPanelList2;

		public static GameObject goPanelList3;

		private GameObject parentOb;

		/// <summary>
		/// Friends shown in GoGrid1. GetFriendData appends to it, so callers clear it first, as
		/// OnMenuFriend does.
		/// </summary>
		private List<Lantatix.Model.Friend> backList = new List<Lantatix.Model.Friend>();

		/// <summary>
		/// Strangers shown in GoGrid2; GetwaitFriendsData replaces it with a new list when it sends
		/// its request.
		/// </summary>
		private List<Lantatix.Model.Friend> backListWait = new List<Lantatix.Model.Friend>();

		/// <summary>
		/// Search hits shown in GoGrid3. An entry with status 1 is already a friend and gets the
		/// friend row; any other status gets the stranger row.
		/// </summary>
		private List<Lantatix.Model.Friend> backListSreach = new List<Lantatix.Model.Friend>();

		/// <summary>
		/// Current tab: 1 friends, 2 strangers, 3 search. Being static, it keeps its value when the
		/// scene is loaded again, and Awake then opens that tab.
		/// </summary>
		public static int menuType = 1;

		public static int friendType = 1;

		/// <summary>
		/// Raised by the friend-list reply and cleared by Update once the rows are built;
		/// isLoadData2 to isLoadData5 do the same for the stranger list, the search, the chat log
		/// and the gift list.
		/// </summary>
		private bool isLoadData1 = false;

		private bool isLoadData2 = false;
		
		private bool isLoadData3 = false;

		private bool isLoadData4 = false;

		private bool isLoadData5 = false;
		
		/// <summary>
		/// Friend id parsed from the last pressed row button and sent by the delete, chat and
		/// read-status requests. RestoreData sets it back to 0, which SureDelFriend treats as
		/// nothing to delete.
		/// </summary>
		private int fid;

		/// <summary>
		/// Sent as type with an add request. It stays 0 until an add reply returns code 300, which
		/// sets it to 1 so the confirmed retry from SureAddFriend sends type 1; RestoreData resets
		/// it.
		/// </summary>
		private int afType;

		/// <summary>
		/// Entry the current action is about, resolved from fid by SreachFriendOb in the current
		/// tab's list.
		/// </summary>
		private Lantatix.Model.Friend tFriend;

		/// <summary>
		/// With isButtonShow, asks Update to open the notice window with tipmsgStr; isButtonShow
		/// decides whether the confirm and cancel buttons appear.
		/// </summary>
		private bool isWindowShow;

		private bool isButtonShow;

		private GameObject panelWindow;

		private UILabel tipMsg;

		/// <summary>
		/// Confirm button of the notice window; Update points its UIButtonMessage at SureAddFriend
		/// or SureDelFriend, depending on which step asked for confirmation.
		/// </summary>
		private GameObject sureButtonGo;

		private GameObject cancelButtonGo;

		private string tipmsgStr;

		private UILabel  tipMsgPut;

		/// <summary>
		/// Reply text of the last gift request, which Update shows in tipMsgPut.
		/// </summary>
		private string putMsgStr;

		private bool isAddSucceed;

		private bool isDelSucceed;

		private bool isPutSucceed=false;

		private bool isSureAdd=false;

		private bool isSureDel=false;
		
		private UIInput labelSreach;

		private UILabel labelLt;

		private GameObject goGridLt;

		/// <summary>
		/// Number of rows in the open chat. It names new rows and decides when the grid scrolls; it
		/// is reset to 0 when a chat opens or closes.
		/// </summary>
		private static int msgNum;

		private List<Lantatix.Model.ChatLog> backListChat = new List<Lantatix.Model.ChatLog>();

		public GameObject panelChat;

		private GameObject panelChatContents;

		private bool isSendSucceed = false;

		/// <summary>
		/// Trimmed text of the message being sent; CreateMsgLog puts it into the new row and then
		/// clears it.
		/// </summary>
		private string chatcontents;

		private GameObject panelPutWindow;

		private GameObject giftList;

		/// <summary>
		/// Gift button pressed last. Its first label holds the count shown for that gift, which
		/// Update lowers by one after a successful send.
		/// </summary>
		private GameObject propButtonOb;

		private int propButtonNum;

		/// <summary>
		/// While true, Update shows putMsgStr and runs mTimer down; at 0 the flag drops and the
		/// label is cleared.
		/// </summary>
		private bool isPutGiftSucceed;

		/// <summary>
		/// Seconds left before the gift reply text is cleared; every gift reply sets it to 2.
		/// </summary>
		protected float mTimer = 2f;

		private List<Lantatix.Model.Prop> backListProp = new List<Lantatix.Model.Prop>();

		/// <summary>
		/// Marks that the count on propButtonOb still has to be lowered; Update does it once and
		/// clears the flag.
		/// </summary>
		private bool isPropNumChange;

		private GameObject loading;

		private GameObject dot1;

		private GameObject dot2;

		private GameObject dot3;

		/// <summary>
		/// Step of the loading dots, 0 to 3, advanced by loadingShow; being static, it keeps its
		/// step between loads.
		/// </summary>
		private static int dotNum;

		/// <summary>
		/// Last code from the add- or delete-friend reply; only 200 removes the stranger or the
		/// deleted friend, or marks the search hit as a friend.
		/// </summary>
		private int seviceCode;		

		/// <summary>
		/// Tab checkboxes; Awake marks the one for menuType as starting checked.
		/// </summary>
		private GameObject checkbox1;

		private GameObject checkbox2;

		private GameObject checkbox3;


		/// <summary>
		/// For menuType 1 or 2 the matching list is requested right away. For 3 only the search
		/// panel stays visible, and nothing is loaded until OnSreach runs.
		/// </summary>
		void Awake()
		{
			checkbox1=GameObject.Find("Checkbox1");
			checkbox2=GameObject.Find("Checkbox2");
			checkbox3=GameObject.Find("Checkbox3");

			goGrid1 = GameObject.Find("GoGrid1");
			goGrid2 = GameObject.Find("GoGrid2");
			goGrid3 = GameObject.Find("GoGrid3");

			// All three panels are looked up before any of them is deactivated, because
			// GameObject.Find does not return inactive objects; these static references are what
			// the tab handlers switch later.
			goPanelList1 = GameObject.Find("PanelList1");
			goPanelList2 = GameObject.Find ("PanelList2");
			goPanelList3 = GameObject.Find("PanelList3");

			// startsChecked is set here in Awake so that the chosen tab's checkbox starts checked.
			if(menuType==1){
				checkbox1.GetComponent<UICheckbox>().startsChecked=true;
				goPanelList2.SetActive(false);
				goPanelList3.SetActive(false);
				GetFriendData();
			}else if(menuType==2){
				checkbox2.GetComponent<UICheckbox>().startsChecked=true;
				goPanelList1.SetActive(false);
				goPanelList3.SetActive(false);
				GetwaitFriendsData();
			}else if(menuType==3){
				checkbox3.GetComponent<UICheckbox>().startsChecked=true;
				goPanelList1.SetActive(false);
				goPanelList2.SetActive(false);
			}
		}

		// Use this for initialization
		void Start () {

			// Applies the saved sound settings to every button sound under Anchor: the volume
			// comes from soundValue, and a stored sound value of 1 turns the button sounds off.
			UIButtonSound[] buttonsound = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
			for(int i=0;i<buttonsound.Length;i++){
				buttonsound[i].volume=PlayerPrefs.GetFloat("soundValue");
				if(PlayerPrefs.GetInt("sound")==1){
					buttonsound[i].enabled=false;
				}else{
					buttonsound[i].enabled=true;
				}
			}

			// Each window is found while still active and only then deactivated, since
			// GameObject.Find could not reach it once hidden; the fields keep the references for
			// later.
			panelWindow = GameObject.Find("PanelWindow");
			tipMsg = GameObject.Find("tipMsg").GetComponent<UILabel>();

			tipMsgPut = GameObject.Find("tipMsgPut").GetComponent<UILabel>();

			sureButtonGo = GameObject.Find ("ButtonSure");
			cancelButtonGo = GameObject.Find ("ButtonCloseWin");

			cancelButtonGo.SetActive(false);
			sureButtonGo.SetActive(false);

			panelWindow.SetActive(false);

			labelSreach = GameObject.Find("Input_search").GetComponent<UIInput>();
			labelLt = GameObject.Find("Label_lt").GetComponent<UILabel>();
			goGridLt = GameObject.Find("GoGridLt");


			panelChat = GameObject.Find("PanelChat");
			panelChatContents = GameObject.Find("PanelChatContents");
			panelChat.SetActive(false);
			panelChatContents.SetActive(false);


			panelPutWindow=GameObject.Find("PanelPutWindow");
			giftList=GameObject.Find("GiftList");
			panelPutWindow.SetActive(false);

			dot1 = GameObject.Find("Sprite_dot1");
			dot2 = GameObject.Find("Sprite_dot2");
			dot3 = GameObject.Find("Sprite_dot3");

			loading = GameObject.Find("Panel_Loading");
			loading.SetActive(false);

		}

		// Update is called once per frame
		void Update () {
			// Builds the friend rows once per reply. An empty list, including after a code 300
			// reply that adds nothing, opens the notice window with no buttons.
			if (isLoadData1) {
				IniFriendList();
				Debuger.Log("start backList.Count"+backList.Count);
				if(backList.Count==0){
					tipMsg.text="你还没有好友哦！";
					panelWindow.SetActive(true);
					cancelButtonGo.SetActive(false);
					sureButtonGo.SetActive(false);
				}
				isLoadData1=false;
			}

			// Same handling for the strangers tab.
			if(isLoadData2){
				IniWaitFriendList();
				if(backListWait.Count==0){
					tipMsg.text="暂无陌生人！";
					panelWindow.SetActive(true);
					cancelButtonGo.SetActive(false);
					sureButtonGo.SetActive(false);
				}
				isLoadData2=false;
			}

			// A search reply first ends the loading animation that OnSreach started, then builds
			// the rows.
			if(isLoadData3){
				closeLoading();
				IniSreachList();				
				if(backListSreach.Count==0){
					tipMsg.text="没有搜索到！";
					panelWindow.SetActive(true);
					cancelButtonGo.SetActive(false);
					sureButtonGo.SetActive(false);
				}
				isLoadData3=false;
			}

			if(isLoadData4){
				IniChatLogList();
				isLoadData4=false;
			}
			

			// With no gifts only the notice shows and the gift window stays closed; otherwise the
			// window opens and the items are built.
			if(isLoadData5){
				if(backListProp.Count==0){
					tipMsg.text="没有礼物！";
					panelWindow.SetActive(true);
					panelPutWindow.SetActive(false);
				}else{
					panelPutWindow.SetActive(true);
					IniGiftList();
				}
				isLoadData5=false;
			}

			// Appends the sent message only after the server answered with OK.
			if(isSendSucceed){
				CreateMsgLog();
				isSendSucceed=false;
			}
			
			// Shows the reply or confirmation text. isButtonShow is consumed here, so a later
			// notice without it hides the buttons again.
			if(isWindowShow){
				panelWindow.SetActive(true);
				tipMsg.text=tipmsgStr;
				if(isButtonShow){
					sureButtonGo.SetActive(true);
					cancelButtonGo.SetActive(true);
					isButtonShow=false;
				}else{
					cancelButtonGo.SetActive(false);
					sureButtonGo.SetActive(false);
				}
				
				isWindowShow=false;
			}
			// The add request emptied the current grid, so every branch rebuilds it. On the
			// friends tab the entry is dropped whatever the code; on the strangers tab it is
			// dropped, and on the search tab marked as a friend with status 1, only when the code
			// is 200.
			if(isAddSucceed){
				Debuger.Log("menuType="+menuType);
				
					if(menuType==1){
						backList.Remove(tFriend);
						IniFriendList();
					}else if(menuType==2){
						if(seviceCode==Code.OK){
							backListWait.Remove(tFriend);
						}						
						IniWaitFriendList();
					}
					else if(menuType==3){
						if(seviceCode==Code.OK)
							tFriend.status=1;
						IniSreachList();

					}
				isAddSucceed=false;
			}
			// The friend is looked up again by fid because tFriend may point at another entry by
			// the time the delete reply arrives. The grid was emptied before the request, so it is
			// rebuilt whatever the code.
			if(isDelSucceed){

					switch(menuType){
					case 1:
						tFriend=SreachFriendOb(backList,fid);
						if(seviceCode==Code.OK)
							backList.Remove(tFriend);
						IniFriendList();
						break;
					case 2:
						tFriend=SreachFriendOb(backListWait,fid);
						if(seviceCode==Code.OK)
							backListWait.Remove(tFriend);
						IniWaitFriendList();
						break;
					case 3:
						tFriend=SreachFriendOb(backListSreach,fid);
						if(seviceCode==Code.OK)
							backListSreach.Remove(tFriend);
						IniSreachList();
						break;
					}
				// Puts the notice text back at y 15 after OnDelFriend raised it to 25 to make room
				// for the buttons.
				tipMsg.transform.localPosition=new Vector3(0,15,0);
				isDelSucceed=false;
			}

			// Raised by a code 300 add reply: the next press of the confirm button calls
			// SureAddFriend.
			if(isSureAdd){
				sureButtonGo.GetComponent<UIButtonMessage>().functionName="SureAddFriend";
				isSureAdd=false;
			}
			
			// Raised by OnDelFriend: the confirm button then calls SureDelFriend.
			if(isSureDel){
				sureButtonGo.GetComponent<UIButtonMessage>().functionName="SureDelFriend";
				isSureDel=false;
			}

			// Runs every frame while the gift reply text is on screen.
			if(isPutGiftSucceed){
				tipMsgPut.text=putMsgStr;
				if(isPropNumChange){
					// The count is read back from the button's own label, not from backListProp,
					// so the label must hold a plain integer for int.Parse; it never goes below 0,
					// and a label of 3 becomes 2.
					propButtonNum=int.Parse(propButtonOb.GetComponentsInChildren<UILabel>()[0].text);
					if(propButtonNum>0){
						propButtonNum--;
						propButtonOb.GetComponentsInChildren<UILabel>()[0].text=propButtonNum.ToString();
					}
					isPropNumChange=false;
				}
				
				// mTimer starts at 2 seconds, so at 60 frames a second the text stays for about
				// 120 frames.
				mTimer-= Time.deltaTime;
				if(mTimer<=0){
					isPutGiftSucceed=false;
					tipMsgPut.text=string.Empty;
				}
			}

			// Escape leaves for scene Sc0003; an open chat is closed first and updateChatStatus is
			// sent for the current fid.
			if (Input.GetKeyDown(KeyCode.Escape)) {
				if(panelChat.activeSelf){
					panelChat.SetActive(false);
					updateChatStatus();
				}
				
				Application.LoadLevel("Sc0003");
			}
		}








		/// <summary>
		/// Clears the per-action state: target id, add type, pending window and button flags, reply
		/// code and text, and the notice text position. The lists, tFriend and menuType keep their
		/// values. It runs on every tab switch, search and notice close, so a pending confirmation
		/// is dropped with it.
		/// </summary>
		private void RestoreData(){
			fid=0;
			afType=0;
			isWindowShow=false;
			isButtonShow=false;

			seviceCode=0;
			tipmsgStr=string.Empty;
			isAddSucceed=false;
			 isDelSucceed=false;
			 isPutSucceed=false;
			 isSureAdd=false;
			 isSureDel=false;
			

			tipMsg.transform.localPosition=new Vector3(0,15,0);
		}

		/// <summary>
		/// Linear search of fBl for the first entry whose fid matches. With no match it returns a
		/// new default Friend, never null, so the callers' null checks always pass.
		/// </summary>
		private Lantatix.Model.Friend SreachFriendOb(List<Lantatix.Model.Friend> fBl,int fid){
			Lantatix.Model.Friend fc=new Lantatix.Model.Friend();
			Debuger.Log("backList.Count="+backList.Count);
			Debuger.Log("fbl.Count="+fBl.Count);
			foreach(Lantatix.Model.Friend obj in fBl){
				if(obj.fid==fid){
					fc=obj;
					Debuger.Log("Find yes fid:"+obj.fid);
					break;
				}
			}
			return fc;
		}

		//close the error window	
		private void onClosePanelWindow(){
			// Closing the notice also resets the action state; afterwards SureDelFriend sees fid 0
			// and sends nothing.
			panelWindow.SetActive(false);
			RestoreData();
		}		

		/// <summary>
		/// Leaves for the scene stored in AppData.sceneName.
		/// </summary>
		private void OnGoHome() {
			Application.LoadLevel(AppData.sceneName);
		}
		/// <summary>
		/// Switches to the friends tab: clears the list, requests it again and destroys the old
		/// rows so the rebuild from the reply does not add to them.
		/// </summary>
		private void OnMenuFriend(){
			this.backList.Clear();
			menuType=1;
			RestoreData();
			goPanelList1.SetActive(true);
			goPanelList2.SetActive(false);
			goPanelList3.SetActive(false);
			GetFriendData();
			for(int i=0;i<goGrid1.transform.childCount;i++){
				Destroy(goGrid1.transform.GetChild(i).gameObject);
			}
		}
		
		/// <summary>
		/// Same switch for the strangers tab; GetwaitFriendsData also replaces the list when it
		/// sends.
		/// </summary>
		private void OnMenuWaitFriend(){
			this.backListWait.Clear();
			menuType=2;
			RestoreData();
			goPanelList1.SetActive(false);
			goPanelList2.SetActive(true);
			goPanelList3.SetActive(false);
			GetwaitFriendsData();
			for(int i=0;i<goGrid2.transform.childCount;i++){
				Destroy(goGrid2.transform.GetChild(i).gameObject);
			}
		}
		/// <summary>
		/// Searches on the trimmed input. Empty input only opens the notice and the search tab;
		/// otherwise the loading animation starts, old hits and rows are cleared and the search is
		/// sent. Only a reply that raises isLoadData3, code 200 with an rs array or the fail code,
		/// stops the animation.
		/// </summary>
		private void OnSreach(){
			menuType=3;
			RestoreData();
			string sreachFname=labelSreach.text.Trim();
			Debuger.Log("====================="+labelSreach.text.Trim());
			if(sreachFname==string.Empty||sreachFname==null){
				tipMsg.text="请输入要搜索的玩家！";
				panelWindow.SetActive(true);
				cancelButtonGo.SetActive(false);
				sureButtonGo.SetActive(false);
				goPanelList1.SetActive(false);
				goPanelList2.SetActive(false);
				goPanelList3.SetActive(true);
				return;
			}
			
			goPanelList1.SetActive(false);
			goPanelList2.SetActive(false);
			goPanelList3.SetActive(true);
			openLoading();
			backListSreach.Clear();
			GetSreachFriendsData(sreachFname);
			for(int i=0;i<goGrid3.transform.childCount;i++){
				Destroy(goGrid3.transform.GetChild(i).gameObject);
			}
		}

		
		/// <summary>
		/// The fid follows the Button_add prefix in the button name, so Button_add42 gives 42. The
		/// current grid is emptied before the request and rebuilt by Update from the reply; the
		/// first add sends afType 0 unless an earlier 300 reply set it.
		/// </summary>
		private void OnAddFriend(GameObject it){
			this.fid=int.Parse(it.name.Substring("Button_add".Length));		
			switch(menuType){
				case 1:	
					tFriend=SreachFriendOb(backList,fid);
					for(int i=0;i<goGrid1.transform.childCount;i++){
						Destroy(goGrid1.transform.GetChild(i).gameObject);
					}
					break;
				case 2:
					tFriend=SreachFriendOb(backListWait,fid);				
					for(int i=0;i<goGrid2.transform.childCount;i++){
						Destroy(goGrid2.transform.GetChild(i).gameObject);
					}
					break;
				case 3:
					tFriend=SreachFriendOb(backListSreach,fid);
					for(int i=0;i<goGrid3.transform.childCount;i++){
						Destroy(goGrid3.transform.GetChild(i).gameObject);
					}
					break;
			}
				if(tFriend!=null){
					AddFriends(afType);
					Debuger.Log("add fid = "+this.tFriend.fid);
				}		
		}

		/// <summary>
		/// Bound to the confirm button after a code 300 reply. It finds the friend again by fid,
		/// empties the grid and repeats the add with afType, which that reply set to 1.
		/// </summary>
		private void SureAddFriend(){
		switch(menuType){
			case 1:
				tFriend=SreachFriendOb(backList,fid);
				for(int i=0;i<goGrid1.transform.childCount;i++){
					Destroy(goGrid1.transform.GetChild(i).gameObject);
				}
				break;
			case 2:
				tFriend=SreachFriendOb(backListWait,fid);
				for(int i=0;i<goGrid2.transform.childCount;i++){
					Destroy(goGrid2.transform.GetChild(i).gameObject);
				}
				break;
			case 3:
				tFriend=SreachFriendOb(backListSreach,fid);
				for(int i=0;i<goGrid3.transform.childCount;i++){
					Destroy(goGrid3.transform.GetChild(i).gameObject);
				}
				break;
			}
			AddFriends(afType);
		}
		/// <summary>
		/// The fid comes from a Button_del name. Id 1 is refused with a notice and no request;
		/// otherwise the confirmation text moves up to y 25 and Update shows it with buttons and
		/// binds the confirm button to SureDelFriend.
		/// </summary>
		private void OnDelFriend(GameObject it){
			this.fid=int.Parse(it.name.Substring("Button_del".Length));
			Debuger.Log("delete fid:"+this.fid);
			if(fid==1){
				panelWindow.SetActive(true);
				tipMsg.text="不能删除客服";
				cancelButtonGo.SetActive(false);
				sureButtonGo.SetActive(false);
				return;
			}
			tipmsgStr="是否删除该好友？";
			tipMsg.transform.localPosition=new Vector3(0,25,0);
			isWindowShow=true;
			isButtonShow=true;
			isSureDel=true;
		}


		
		/// <summary>
		/// A fid of 0, left by RestoreData, means nothing is pending, and no request is sent.
		/// Otherwise the current grid is emptied and the delete is sent; Update rebuilds the grid
		/// from the reply.
		/// </summary>
		private void SureDelFriend(){
			if(fid>0){	
			Debuger.Log("tFriend = "+fid);
			switch(menuType){
				case 1:
					for(int i=0;i<goGrid1.transform.childCount;i++){
						Destroy(goGrid1.transform.GetChild(i).gameObject);
					}
					break;
				case 2:
					for(int i=0;i<goGrid2.transform.childCount;i++){
						Destroy(goGrid2.transform.GetChild(i).gameObject);
					}
					break;
				case 3:
					for(int i=0;i<goGrid3.transform.childCount;i++){
						Destroy(goGrid3.transform.GetChild(i).gameObject);
					}
					break;
			}
			DelFriends();
			}
		}
		
		/// <summary>
		/// Builds one row per friend under GoGrid1 from the Friends prefab. It only adds rows, so
		/// the grid must already be empty. The prefab's child order fixes each index: labels
		/// nickname then unread count, sprites head then title, buttons chat, delete, gift.
		/// </summary>
		private void IniFriendList(){
		
			for (int i=0; i <this.backList.Count; i++) {
				GameObject go=(GameObject) Instantiate(Resources.Load("Sc0006/Friends"));
				Debuger.Log(this.backList[i].fid);
				go.name="FriendItem"+i;
				go.transform.parent=GameObject.Find("GoGrid1").transform;
				// goRef is looked up by name. GameObject.Find only sees active objects, and the
				// rows of all three grids use the same FriendItem names.
				GameObject goRef = GameObject.Find(go.name);
				goRef.transform.eulerAngles=new Vector3(0f,0f,0f);
				goRef.transform.localScale=new Vector3(1f,1f,1f);
				
				UILabel mlabelNick=goRef.GetComponentsInChildren<UILabel>()[0];
				UILabel mlabelInfoNum=goRef.GetComponentsInChildren<UILabel>()[1];

				UISprite infoBg=GameObject.Find (goRef.name+"/_InfoBg").GetComponent<UISprite>();
				UISprite roleIdSprite=goRef.GetComponentsInChildren<UISprite>()[0];
				UISprite levelSprite=goRef.GetComponentsInChildren<UISprite>()[1];
				
				UIButton buttonLt=goRef.GetComponentsInChildren<UIButton>()[0];
				UIButton buttonDel=goRef.GetComponentsInChildren<UIButton>()[1];
				UIButton buttonPut=goRef.GetComponentsInChildren<UIButton>()[2];
				
				Debuger.Log(" "+buttonLt.name+" "+buttonDel.name+" "+buttonPut.name); 
				// Each button name ends in the friend id so the handlers can parse it back; the
				// prefix must match the one the handler strips.
				buttonLt.name="Button_lt"+this.backList[i].fid;
				buttonDel.name="Button_del"+this.backList[i].fid;
				buttonPut.name="Button_put"+this.backList[i].fid;
				
				// Button messages go to the object named Camera.
				buttonLt.GetComponent<UIButtonMessage>().target=GameObject.Find("Camera");
				buttonDel.GetComponent<UIButtonMessage>().target=GameObject.Find("Camera");
				buttonPut.GetComponent<UIButtonMessage>().target=GameObject.Find("Camera");

				
				// Sprites are picked by name: head plus roleId, and title plus level.
				roleIdSprite.spriteName="head"+this.backList[i].roleId;
				levelSprite.spriteName="title"+this.backList[i].level;
				mlabelNick.text = this.backList[i].nickname;
				
				GameObject obTitle=levelSprite.transform.gameObject;
				// The title is scaled to half the size of its atlas sprite, so a 120 by 40 sprite
				// ends up 60 by 20.
				obTitle.transform.localScale=new Vector3(obTitle.GetComponent<UISprite>().atlas.GetSprite(levelSprite.spriteName).outer.width*0.5f,obTitle.GetComponent<UISprite>().atlas.GetSprite(levelSprite.spriteName).outer.height*0.5f,1);
				// A count of 0 hides the badge; up to 99 it uses a 33 by 33 background, and from
				// 100 one widened to 50 for the third digit.
				if(this.backList[i].infoNum==0){
					mlabelInfoNum.enabled=false;
					infoBg.enabled=false;
				}else{
					mlabelInfoNum.text = this.backList[i].infoNum.ToString();
					if(this.backList[i].infoNum<100){
						infoBg.transform.localScale=new Vector3(33,33,-1);
					}else{
						infoBg.transform.localScale=new Vector3(50,33,-1);					
					}	
				}

			}

			goGrid1.GetComponent<UIGrid>().repositionNow=true;

			// With fewer than 5 rows the panel cannot be dragged.
			if(this.backList.Count<5){
				goPanelList1.GetComponent<UIDraggablePanel>().enabled=false;
			}else{
				goPanelList1.GetComponent<UIDraggablePanel>().enabled=true;
			}
		}

		/// <summary>
		/// Builds the strangers tab the same way as IniFriendList, but from the WaitFriends prefab,
		/// whose third button adds the friend.
		/// </summary>
		private void IniWaitFriendList(){
			
			for (int i=0; i <this.backListWait.Count; i++) {
				GameObject go=(GameObject) Instantiate(Resources.Load("Sc0006/WaitFriends"));
				Debuger.Log(this.backListWait[i].fid);
				go.name="FriendItem"+i;
				go.transform.parent=GameObject.Find("GoGrid2").transform;
				GameObject goRef = GameObject.Find(go.name);
				goRef.transform.eulerAngles=new Vector3(0f,0f,0f);
				goRef.transform.localScale=new Vector3(1f,1f,1f);
				
				UILabel mlabelNick=goRef.GetComponentsInChildren<UILabel>()[0];
				UILabel mlabelInfoNum=goRef.GetComponentsInChildren<UILabel>()[1];

				UISprite infoBg=GameObject.Find (goRef.name+"/_InfoBg").GetComponent<UISprite>();
				UISprite roleIdSprite=goRef.GetComponentsInChildren<UISprite>()[0];
				UISprite levelSprite=goRef.GetComponentsInChildren<UISprite>()[1];
				
				UIButton buttonLt=goRef.GetComponentsInChildren<UIButton>()[0];
				UIButton buttonDel=goRef.GetComponentsInChildren<UIButton>()[1];
				UIButton buttonAdd=goRef.GetComponentsInChildren<UIButton>()[2];
				
				Debuger.Log(" "+buttonLt.name+" "+buttonDel.name+" "+buttonAdd.name); 
				buttonLt.name="Button_lt"+this.backListWait[i].fid;
				buttonDel.name="Button_del"+this.backListWait[i].fid;
				buttonAdd.name="Button_add"+this.backListWait[i].fid;
				
				buttonLt.GetComponent<UIButtonMessage>().target=GameObject.Find("Camera");
				buttonDel.GetComponent<UIButtonMessage>().target=GameObject.Find("Camera");
				buttonAdd.GetComponent<UIButtonMessage>().target=GameObject.Find("Camera");

				
				roleIdSprite.spriteName="head"+this.backListWait[i].roleId;
				levelSprite.spriteName="title"+this.backListWait[i].level;
				mlabelNick.text = this.backListWait[i].nickname;
				
				GameObject obTitle=levelSprite.transform.gameObject;
				obTitle.transform.localScale=new Vector3(obTitle.GetComponent<UISprite>().atlas.GetSprite(levelSprite.spriteName).outer.width*0.5f,obTitle.GetComponent<UISprite>().atlas.GetSprite(levelSprite.spriteName).outer.height*0.5f,1);

				// Strangers cannot be deleted here: the delete button gets no message, turns grey
				// and loses its collider, so it takes no clicks.
				buttonDel.GetComponent<UIButtonMessage>().functionName=string.Empty;
				buttonDel.transform.FindChild("Background").GetComponent<UISprite>().color=Color.gray;
				buttonDel.GetComponent<BoxCollider>().enabled=false;

				if(this.backListWait[i].infoNum==0){
					mlabelInfoNum.enabled=false;
					infoBg.enabled=false;
				}else{
					mlabelInfoNum.text = this.backListWait[i].infoNum.ToString();

					if(this.backListWait[i].infoNum<100){
						infoBg.transform.localScale=new Vector3(33,33,-1);
					}else{
						infoBg.transform.localScale=new Vector3(50,33,-1);					
					}	
				}
			}
			goGrid2.GetComponent<UIGrid>().repositionNow=true;

			if(this.backListWait.Count<5){
				goPanelList2.GetComponent<UIDraggablePanel>().enabled=false;
			}else{
				goPanelList2.GetComponent<UIDraggablePanel>().enabled=true;
			}
		}

		/// <summary>
		/// Builds search rows, choosing per entry the friend row for status 1 or the stranger row
		/// otherwise. Because the prefab varies, the third button's prefix and message are set
		/// here: gift for a friend, add for a stranger, whose delete button is disabled as on the
		/// strangers tab.
		/// </summary>
		private void IniSreachList(){
			Debuger.Log("backListSreach.Count:"+this.backListSreach.Count);
			for (int i=0; i <this.backListSreach.Count; i++) {			
				GameObject go;
				if(this.backListSreach[i].status==1){
					go=(GameObject) Instantiate(Resources.Load("Sc0006/Friends"));
				}else{					
					go=(GameObject) Instantiate(Resources.Load("Sc0006/WaitFriends"));
				}  
				go.name="FriendItem"+i;										
				
				go.transform.parent=GameObject.Find("GoGrid3").transform;
				GameObject goRef = GameObject.Find(go.name);
				goRef.transform.localPosition=new Vector3(0f,0f,0f);
				goRef.transform.localScale=new Vector3(1f,1f,1f);
				
				UILabel mlabelNick=goRef.GetComponentsInChildren<UILabel>()[0];
				UILabel mlabelInfoNum=goRef.GetComponentsInChildren<UILabel>()[1];

				UISprite infoBg=GameObject.Find (goRef.name+"/_InfoBg").GetComponent<UISprite>();
				UISprite roleIdSprite=goRef.GetComponentsInChildren<UISprite>()[0];
				UISprite levelSprite=goRef.GetComponentsInChildren<UISprite>()[1];
				
				UIButton buttonLt=goRef.GetComponentsInChildren<UIButton>()[0];
				UIButton buttonDel=goRef.GetComponentsInChildren<UIButton>()[1];
				UIButton buttonOpen=goRef.GetComponentsInChildren<UIButton>()[2];
				
				buttonLt.name="Button_lt"+this.backListSreach[i].fid;
				buttonDel.name="Button_del"+this.backListSreach[i].fid;
				
				if(this.backListSreach[i].status==1){
					buttonOpen.name="Button_put"+this.backListSreach[i].fid;
					buttonOpen.GetComponent<UIButtonMessage>().functionName="OnPutFriend";
				}else{					
					buttonOpen.name="Button_add"+this.backListSreach[i].fid;
					buttonOpen.GetComponent<UIButtonMessage>().functionName="OnAddFriend";					
					buttonDel.GetComponent<UIButtonMessage>().functionName=string.Empty;
					buttonDel.transform.FindChild("Background").GetComponent<UISprite>().color=Color.gray;
					buttonDel.GetComponent<BoxCollider>().enabled=false;
				}
				
				buttonDel.GetComponent<UIButtonMessage>().target=GameObject.Find("Camera");
				buttonLt.GetComponent<UIButtonMessage>().target=GameObject.Find("Camera");
				buttonOpen.GetComponent<UIButtonMessage>().target=GameObject.Find("Camera");
				
				// The player's own entry, matched by nickname, keeps no buttons.
				if(this.backListSreach[i].nickname==AppData.nickname){
					buttonDel.transform.gameObject.SetActive(false);
					buttonLt.transform.gameObject.SetActive(false);
					buttonOpen.transform.gameObject.SetActive(false);
				}
					
				roleIdSprite.spriteName="head"+this.backListSreach[i].roleId;
				levelSprite.spriteName="title"+this.backListSreach[i].level;
				mlabelNick.text = this.backListSreach[i].nickname;
				
				GameObject obTitle=levelSprite.transform.gameObject;
				obTitle.transform.localScale=new Vector3(obTitle.GetComponent<UISprite>().atlas.GetSprite(levelSprite.spriteName).outer.width*0.5f,obTitle.GetComponent<UISprite>().atlas.GetSprite(levelSprite.spriteName).outer.height*0.5f,1);

				if(this.backListSreach[i].infoNum==0){
					mlabelInfoNum.enabled=false;
					infoBg.enabled=false;
				}else{
					mlabelInfoNum.text = this.backListSreach[i].infoNum.ToString();
					if(this.backListSreach[i].infoNum<100){
						infoBg.transform.localScale=new Vector3(33,33,-1);
					}else{
						infoBg.transform.localScale=new Vector3(50,33,-1);					
					}	
				}
			}

			goGrid3.GetComponent<UIGrid>().repositionNow=true;

			
			if(this.backListSreach.Count<5){
				goPanelList3.GetComponent<UIDraggablePanel>().enabled=false;
			}else{
				goPanelList3.GetComponent<UIDraggablePanel>().enabled=true;
			}
		}

		/// <summary>
		/// Sends the add request with tFriend's fields and the given type. The reply stores its
		/// code and info, then raises flags: 200 shows the text and lets Update change the lists;
		/// 300 sets afType to 1 and asks for confirmation with buttons; the fail code shows the
		/// text. Any other code raises no flag, so Update does nothing with it.
		/// </summary>
		private void AddFriends(int type){
			try{
				pclient=PomeloClientUtils.getPclient();
				JsonObject param = new JsonObject();
				param.Add("friendId",tFriend.fid);
				param.Add("roleId",tFriend.roleId);				
				param.Add("nickname",tFriend.nickname);
				param.Add("level",tFriend.level);
				param.Add("type",type);
				param.Add("playerId",AppData.playerId);
				
				pclient.request("area.friendsHandler.addFriends",param, (JsonObject data) => {
					string jsonData=data.ToString();
					Debuger.Log("addfriend jsonData :"+jsonData);
					LitJson.JsonData mData = LitJson.JsonMapper.ToObject (jsonData);
					// Read before the flags are raised, so Update sees this code and message on the
					// frame it handles isAddSucceed.
					seviceCode=(int)mData["code"];
					tipmsgStr=(string)mData["info"];
					if((int)mData["code"]==Code.OK){
						isWindowShow=true;
						isButtonShow=false;
						isAddSucceed=true;
					}else if((int)mData["code"]==300){
						afType=1;
						isSureAdd=true;
						isButtonShow=true;
						isAddSucceed=true;
						isWindowShow=true;
					}else if((int)mData["code"]==Code.FAIL){
						isAddSucceed=true;
						isButtonShow=false;
						isWindowShow=true;
					}
					
				});
			}catch(Exception e){
				
			}
		}

		/// <summary>
		/// Sends the delete for fid, not for tFriend.
		/// </summary>
		private void DelFriends(){
			try{
				
				pclient=PomeloClientUtils.getPclient();
				JsonObject param = new JsonObject();
				param.Add("friendId",fid);
				param.Add("playerId",AppData.playerId);
				
				pclient.request("area.friendsHandler.deleteFriend",param, (JsonObject data) => {
					string jsonData=data.ToString();
					Debuger.Log(jsonData);
					LitJson.JsonData mData = LitJson.JsonMapper.ToObject (jsonData);
					// Any code shows the info and rebuilds the grid emptied before the request;
					// Update removes the row only on 200.
					seviceCode=(int)mData["code"];
					tipmsgStr=(string)mData["info"];
					isButtonShow=false;
					isWindowShow=true;
					isDelSucceed=true;
				});
			}catch(Exception e){
				
			}
		}

		/// <summary>
		/// Requests the friend list, appends each entry of myFriends to backList and raises
		/// isLoadData1. A code 300 reply raises the flag with nothing added, which shows the empty
		/// notice; other codes, or 200 without myFriends, raise nothing.
		/// </summary>
		private void GetFriendData(){
			try{
				pclient=PomeloClientUtils.getPclient();
				JsonObject param = new JsonObject();
				param.Add("playerId",AppData.playerId);
				
				pclient.request("area.friendsHandler.getMyFriends",param, (JsonObject data) => {
					string jsonData=data.ToString();
					Debuger.Log(jsonData);
					LitJson.JsonData mData = LitJson.JsonMapper.ToObject (jsonData);
					if((int)mData["code"]==Code.OK){						
						LitJson.JsonData flistOb=mData["myFriends"];
						if(flistOb != null){
							int roleId=0;
							int friendId=0;
							string nickname=string.Empty;
							int level=0;
							int status=0;
							int infoNum=0;
							// This local tFriend hides the field of the same name, so parsing
							// leaves the current action's friend untouched.
							Lantatix.Model.Friend tFriend=new Lantatix.Model.Friend();
							for(int i=0;i<flistOb.Count;i++){
								LitJson.JsonData mDatas = LitJson.JsonMapper.ToObject (flistOb[i].ToJson());
								roleId=(int)mDatas["roleId"];									
								friendId=(int)mDatas["friendId"];									
								nickname=(string)mDatas["nickname"];									
								level=(int)mDatas["level"];
								status=(int)mDatas["status"];
								infoNum=(int)mDatas ["infoNum"];
								
								// Arguments follow the constructor's order, roleId first.
								tFriend=new Lantatix.Model.Friend(roleId,friendId,nickname,level,status,infoNum);
								backList.Add(tFriend);
							}							
							isLoadData1=true;
						}
					}else if((int)mData["code"]==300){
						isLoadData1=true;
					}
				});
			}catch(Exception e){
				
			}
		}

		/// <summary>
		/// Works like GetFriendData for the waitFriends array, except that the list is replaced
		/// with a new one when the request is sent.
		/// </summary>
		private void GetwaitFriendsData(){
			try{
				this.backListWait= new List<Lantatix.Model.Friend>();
				pclient=PomeloClientUtils.getPclient();
				JsonObject param = new JsonObject();
				param.Add("playerId",AppData.playerId);
				
				pclient.request("area.friendsHandler.waitFriends",param, (JsonObject data) => {
					string jsonData=data.ToString();
					Debuger.Log(jsonData);
					LitJson.JsonData mData = LitJson.JsonMapper.ToObject (jsonData);
					if((int)mData["code"]==Code.OK){						
						LitJson.JsonData flistOb=mData["waitFriends"];
						if(flistOb != null){
							int roleId=0;
							int friendId=0;
							string nickname=string.Empty;
							int level=0;
							int status=0;
							int infoNum=0;
							Lantatix.Model.Friend tFriend=new Lantatix.Model.Friend();
							for(int i=0;i<flistOb.Count;i++){
								LitJson.JsonData mDatas = LitJson.JsonMapper.ToObject (flistOb[i].ToJson());
								roleId=(int)mDatas["roleId"];									
								friendId=(int)mDatas["friendId"];									
								nickname=(string)mDatas["nickname"];									
								level=(int)mDatas["level"];
								status=(int)mDatas["status"];
								infoNum=(int)mDatas ["infoNum"];
								
								tFriend=new Lantatix.Model.Friend(roleId,friendId,nickname,level,status,infoNum);
								backListWait.Add(tFriend);
							}							
							isLoadData2=true;
						}
					}else if((int)mData["code"]==300){
						Debuger.Log("fdsfdsfd");
						isLoadData2=true;
					}
				});
			}catch(Exception e){
				
			}
		}

		
		/// <summary>
		/// Searches by nickname; the hits come in rs. The list is replaced when the request is
		/// sent, and 200 with rs or the fail code raises isLoadData3.
		/// </summary>
		private void GetSreachFriendsData(string fName){
			try{
				this.backListSreach= new List<Lantatix.Model.Friend>();
				pclient=PomeloClientUtils.getPclient();
				JsonObject param = new JsonObject();
				param.Add("nickname",fName);
				param.Add("playerId",AppData.playerId);
				
				
				pclient.request("area.friendsHandler.seachFriend",param, (JsonObject data) => {
					string jsonData=data.ToString();
					Debuger.Log(jsonData);
					LitJson.JsonData mData = LitJson.JsonMapper.ToObject (jsonData);
					if((int)mData["code"]==Code.OK){						
						LitJson.JsonData flistOb=mData["rs"];
						if(flistOb != null){
							int roleId=0;
							int friendId=0;
							string nickname=string.Empty;
							int level=0;
							int status=0;
							int infoNum=0;
							Lantatix.Model.Friend tFriend=new Lantatix.Model.Friend();
							for(int i=0;i<flistOb.Count;i++){
								LitJson.JsonData mDatas = LitJson.JsonMapper.ToObject (flistOb[i].ToJson());
								roleId=(int)mDatas["roleId"];									
								friendId=(int)mDatas["friendId"];									
								nickname=(string)mDatas["nickname"];									
								level=(int)mDatas["level"];
								status=(int)mDatas["status"];
								infoNum=(int)mDatas ["infoNum"];							
								
								tFriend=new Lantatix.Model.Friend(roleId,friendId,nickname,level,status,infoNum);
								backListSreach.Add(tFriend);
							}
						
							isLoadData3=true;
						}
					}else if((int)mData["code"]==Code.FAIL){
						isLoadData3=true;
					}
				});
			}catch(Exception e){
				
			}
		}

		/// <summary>
		/// Opens the chat with the pressed row's friend. It clears the chat rows and the row's
		/// unread badge, parses fid from the Button_lt name, finds tFriend in the current tab's
		/// list and requests the history.
		/// </summary>
		private void OnLtFriend(GameObject it){
			msgNum=0;
			for(int i=0;i<goGridLt.transform.childCount;i++){
				Destroy(goGridLt.transform.GetChild(i).gameObject);
			}

			string parentName=it.transform.parent.gameObject.name;

			// The badge parts are found by path under the row, which is the button's parent.
			GameObject go=GameObject.Find(parentName+"/_InfoNum");
			go.GetComponent<UILabel>().text=string.Empty;
			GameObject goBg=GameObject.Find(parentName+"/_InfoBg");
			goBg.GetComponent<UISprite>().enabled=false;

			this.fid=int.Parse(it.name.Substring("Button_lt".Length));
			Debuger.Log("fid:"+this.fid);
			switch(menuType){
				case 1:
					tFriend=SreachFriendOb(backList,fid);
					break;
				case 2:
					tFriend=SreachFriendOb(backListWait,fid);
					break;
				case 3:
					tFriend=SreachFriendOb(backListSreach,fid);
					break;
			}
			panelChat.SetActive(true);
			panelChatContents.SetActive(true);
			GetChatLog();
		}
		
		/// <summary>
		/// Closing the chat resets the message count and sends updateChatStatus for fid.
		/// </summary>
		private void OnExitChat(){
			msgNum=0;
			Debuger.Log("exit chat fid="+fid);
			panelChat.SetActive(false);
			panelChatContents.SetActive(false);
			updateChatStatus();
		}

		/// <summary>
		/// Empty text and the input's placeholder text are not sent.
		/// </summary>
		private void OnSendMsg(){
			Debuger.Log("fid===="+fid);
			chatcontents=labelLt.text.Trim();
			if(chatcontents!=string.Empty&&chatcontents!="在此输入内容"){
				sentMessage();
			}
		}

		/// <summary>
		/// Adds the player's own message as a Mymsg row stamped with local time. The first row of a
		/// chat puts the grid at y 100; from the fourth row each new row moves it up another 90, so
		/// five messages in an empty chat leave it at 100, 100, 100, 190 and 280.
		/// </summary>
		private void CreateMsgLog(){
			if(msgNum==0){
				goGridLt.transform.localPosition=new Vector3(0,100,0);
			}
			msgNum++;
			GameObject go=(GameObject) Instantiate(Resources.Load("Sc0006/Mymsg"));
			go.name="Mymsg"+msgNum;
			go.transform.parent=GameObject.Find("GoGridLt").transform;
			GameObject goRef = GameObject.Find(go.name);
			goRef.transform.localPosition=new Vector3(0f,0f,0f);
			goRef.transform.localScale=new Vector3(1f,1f,1f);
			
			UILabel mlabelLc=goRef.GetComponentsInChildren<UILabel>()[0];
			UILabel mlabelNick=goRef.GetComponentsInChildren<UILabel>()[1];
			UILabel mlabelTime=goRef.GetComponentsInChildren<UILabel>()[2];
			UISprite mSprite=goRef.GetComponentsInChildren<UISprite>()[1];
			
			mlabelLc.text = chatcontents;
			mSprite.spriteName="head"+AppData.roleId;
			mlabelNick.text = AppData.nickname;
			mlabelTime.text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			
			if(msgNum>3){
				Debuger.Log(" intpou msgNum"+msgNum);
				goGridLt.transform.localPosition=new Vector3(0,goGridLt.transform.localPosition.y+90,0);
			}
			goGridLt.GetComponent<UIGrid>().repositionNow=true;
			// Clears the input only after the row is built, since the row text comes from
			// chatcontents.
			labelLt.text=string.Empty;
			chatcontents=string.Empty;
		}

		/// <summary>
		/// Rebuilds the history from backListChat: a message whose sendUid equals tFriend.fid uses
		/// the friend prefab, head and nickname, any other the player's. The scroll rule matches
		/// CreateMsgLog, so six messages end at y 100 + 3 × 90 = 370.
		/// </summary>
		private void IniChatLogList(){
			msgNum=0;
			goGridLt.transform.localPosition=new Vector3(0,100,0);
			for (int i=0; i <this.backListChat.Count; i++) {
				msgNum++;	
				GameObject go;
				if(this.backListChat[i].sendUid==tFriend.fid){
					go=(GameObject) Instantiate(Resources.Load("Sc0006/Friendmsg"));
				}else{
					go=(GameObject) Instantiate(Resources.Load("Sc0006/Mymsg"));
				}
				
				go.name="Mymsg"+msgNum;
				go.transform.parent=GameObject.Find("GoGridLt").transform;
				GameObject goRef = GameObject.Find(go.name);
				goRef.transform.localPosition=new Vector3(0f,0f,0f);
				goRef.transform.localScale=new Vector3(1f,1f,1f);
				
				UILabel mlabelLc=goRef.GetComponentsInChildren<UILabel>()[0];
				UILabel mlabelNick=goRef.GetComponentsInChildren<UILabel>()[1];
				UILabel mlabelTime=goRef.GetComponentsInChildren<UILabel>()[2];
				UISprite mSprite=goRef.GetComponentsInChildren<UISprite>()[1];
				
				mlabelLc.text = this.backListChat[i].msg;
				mlabelTime.text=this.backListChat[i].sendTime;
				if(this.backListChat[i].sendUid==tFriend.fid){
					mSprite.spriteName="head"+tFriend.roleId;
					mlabelNick.text = tFriend.nickname;
				}else{
					mSprite.spriteName="head"+AppData.roleId;
					mlabelNick.text = AppData.nickname;
				}
				goGridLt.GetComponent<UIGrid>().repositionNow=true;
				
				if(msgNum>3){
					Debuger.Log("msgNum"+msgNum);
					goGridLt.transform.localPosition=new Vector3(0,goGridLt.transform.localPosition.y+90,0);
				}
			}
		}

		/// <summary>
		/// Requests all chat with fid; each entry of chats becomes a ChatLog of sender, content and
		/// send time, then isLoadData4 is raised. Other codes leave the chat panel empty.
		/// </summary>
		private void GetChatLog(){
			try{
				this.backListChat= new List<Lantatix.Model.ChatLog>();
				pclient=PomeloClientUtils.getPclient();
				JsonObject param = new JsonObject();
				param.Add("friendId",fid);
				param.Add("playerId",AppData.playerId);

				pclient.request("area.friendsHandler.getGivenAllChat",param, (JsonObject data) => {
					string jsonData=data.ToString();
					Debuger.Log(jsonData);
					LitJson.JsonData mData = LitJson.JsonMapper.ToObject (jsonData);
					if((int)mData["code"]==Code.OK){						
						LitJson.JsonData flistOb=mData["chats"];
						if(flistOb != null){
							string content=string.Empty;
							string sendTime=string.Empty;
							int sender=0;
							Lantatix.Model.ChatLog tChat=new Lantatix.Model.ChatLog();
							for(int i=0;i<flistOb.Count;i++){
								LitJson.JsonData mDatas = LitJson.JsonMapper.ToObject (flistOb[i].ToJson());
								content=(string)mDatas["content"];									
								sendTime=(string)mDatas["sendTime"];									
								sender=(int)mDatas["sender"];	
								
								tChat=new ChatLog(sender,content,sendTime);
								backListChat.Add(tChat);
							}							
							isLoadData4=true;
						}
					}
				});
			}catch(Exception e){
				
			}
		}
		/// <summary>
		/// Sends chatcontents to fid; only a 200 reply raises isSendSucceed, so the row appears
		/// once the server has accepted the message.
		/// </summary>
		private void sentMessage(){
			try{
				pclient=PomeloClientUtils.getPclient();
				JsonObject param = new JsonObject();
				param.Add("recipients",fid);
				param.Add("content",chatcontents);
				param.Add("playerId",AppData.playerId);
				
				pclient.request("area.friendsHandler.sentMessage",param, (JsonObject data) => {
					string jsonData=data.ToString();
					Debuger.Log(jsonData);
					LitJson.JsonData mData = LitJson.JsonMapper.ToObject (jsonData);
					if((int)mData["code"]==Code.OK){						
						isSendSucceed=true;
					}
				});
			}catch(Exception e){
				
			}
		}

		/// <summary>
		/// Sends the chat status update for fid; the reply is parsed but not acted on.
		/// </summary>
		private void updateChatStatus(){
			try{
				pclient=PomeloClientUtils.getPclient();
				JsonObject param = new JsonObject();
				param.Add("friendId",fid);
				param.Add("playerId",AppData.playerId);
				
				pclient.request("area.friendsHandler.updateChatStatus",param, (JsonObject data) => {
					string jsonData=data.ToString();
					Debuger.Log(jsonData);
					LitJson.JsonData mData = LitJson.JsonMapper.ToObject (jsonData);
					if((int)mData["code"]==Code.OK){						
						
					}
				});
			}catch(Exception e){
				
			}
		}

		/// <summary>
		/// Turns every collider under the object named Panel and under the current tab's grid, the
		/// grid's own included, on or off, then always leaves the ButtonBack collider on.
		/// </summary>
		private void OpBackPanelBox(bool flag){
			GameObject goOp;
			GameObject go=GameObject.Find("Panel");
			BoxCollider[] boxColliders = go.GetComponentsInChildren<BoxCollider>();
			for(int i=0;i<boxColliders.Length;i++){
				boxColliders[i].enabled=flag;
			}

			goOp=GameObject.Find("GoGrid"+menuType);
			boxColliders = goOp.GetComponentsInChildren<BoxCollider>();
			for(int i=0;i<boxColliders.Length;i++){
				boxColliders[i].enabled=flag;
			}
			goOp.GetComponent<BoxCollider>().enabled=flag;
			GameObject.Find("ButtonBack").GetComponent<BoxCollider>().enabled=true;

		}

		/// <summary>
		/// Prepares the gift window for the friend of a Button_put button: clears old gift items,
		/// resolves tFriend, sets the prompt and requests the player's gifts. The window itself
		/// opens in Update, and only if the list is not empty.
		/// </summary>
		private void OnPutFriend(GameObject it){
			for(int i=0;i<giftList.transform.childCount;i++){
				Destroy(giftList.transform.GetChild(i).gameObject);
			}
			this.fid=int.Parse(it.name.Substring("Button_put".Length));
			switch(menuType){
				case 1:
					tFriend=SreachFriendOb(backList,fid);
					break;
				case 2:
					tFriend=SreachFriendOb(backListWait,fid);
					break;
				case 3:
					tFriend=SreachFriendOb(backListSreach,fid);
					break;
			}

			sureButtonGo.SetActive(false);
			cancelButtonGo.SetActive(false);
			tipMsgPut.text="请选择以下礼物赠送：";
			GetGiftList();
		}

		/// <summary>
		/// Only hides the gift window; fid and tFriend stay set.
		/// </summary>
		private void OnClosePutWindow(){
			Debuger.Log("exit put fid="+fid);
			panelPutWindow.SetActive(false);
		}

		/// <summary>
		/// Builds one item per gift: the button is named Button_pg plus the prop id, the label
		/// shows the count and the sprite is prop plus the id. The list is shifted left by count,
		/// so 3 gifts put it at x −105, while 5 or more leave it where it was.
		/// </summary>
		private void IniGiftList(){

			for (int i=0; i <this.backListProp.Count; i++) {
				GameObject go=(GameObject) Instantiate(Resources.Load("Sc0006/PutItem"));
				go.name="giftProp"+i;
				go.transform.parent=giftList.transform;
				GameObject goRef = GameObject.Find(go.name);
				goRef.transform.localPosition=new Vector3(0f,0f,0f);
				goRef.transform.localScale=new Vector3(1f,1f,1f);
				
				UILabel mlabelNum=goRef.GetComponentsInChildren<UILabel>()[0];
				UISprite mSprite=goRef.GetComponentsInChildren<UISprite>()[0];
				UIButton buttonPg=goRef.GetComponentsInChildren<UIButton>()[0];

				buttonPg.name="Button_pg"+this.backListProp[i].id;

				buttonPg.GetComponent<UIButtonMessage>().target=GameObject.Find("Camera");

				
				mlabelNum.text = this.backListProp[i].propNum.ToString();
				mSprite.spriteName="prop"+this.backListProp[i].id;
			}
			switch(this.backListProp.Count){
			case 1:
				giftList.transform.localPosition=new Vector3(-0f,-30f,-2f);
				break;
			case 2:
				giftList.transform.localPosition=new Vector3(-50f,-30f,-2f);
				break;
			case 3:
				giftList.transform.localPosition=new Vector3(-105f,-30f,-2f);
				break;
			case 4:
				giftList.transform.localPosition=new Vector3(-158f,-30f,-2f);
				break;
			}
			giftList.GetComponent<UIGrid>().repositionNow=true;
		}
		
		/// <summary>
		/// The prop id follows the Button_pg prefix. The request names tFriend, so OnPutFriend must
		/// have run first.
		/// </summary>
		private void OnSureSendGift(GameObject it){
			try{
				this.propButtonOb=it;
				int gid=int.Parse(it.name.Substring("Button_pg".Length));
				Debuger.Log("gid gift fid:"+gid+" "+this.fid);
				
				pclient=PomeloClientUtils.getPclient();
				JsonObject param = new JsonObject();
				param.Add("friendId",tFriend.fid);
				param.Add("friendName",tFriend.nickname);
				param.Add("propId",gid);
				param.Add("playerId",AppData.playerId);
				
				pclient.request("area.friendsHandler.sendGift",param, (JsonObject data) => {
					string jsonData=data.ToString();
					Debuger.Log(jsonData);
					LitJson.JsonData mData = LitJson.JsonMapper.ToObject (jsonData);
					// The info is kept for Update, which shows it in the label; the flag is raised
					// last.
					this.putMsgStr=(string)mData["info"];
					if((int)mData["code"]==Code.OK){						
						this.isPropNumChange=true;
						this.mTimer=2;
						this.isPutGiftSucceed=true;
					}else{
						this.mTimer=2;
						this.isPutGiftSucceed=true;
					}
					
				});
			}catch(Exception e){
				
			}
		}

		
		/// <summary>
		/// Requests the player's gifts; each entry of propData gives an id and a count from cnt. A
		/// code 300 reply raises isLoadData5 with an empty list, which shows the no-gift notice.
		/// </summary>
		private void GetGiftList(){
			try{
				this.backListProp= new List<Lantatix.Model.Prop>();
				pclient=PomeloClientUtils.getPclient();
				JsonObject param = new JsonObject();
				param.Add("playerId",AppData.playerId);
				Debuger.Log("service getgift...");
				pclient.request("area.friendsHandler.getGift",param, (JsonObject data) => {
					string jsonData=data.ToString();
					Debuger.Log("proplist = "+jsonData);
					LitJson.JsonData mData = LitJson.JsonMapper.ToObject (jsonData);
					if((int)mData["code"]==Code.OK){						
						LitJson.JsonData flistOb=mData["propData"];
						if(flistOb != null){
							int id=0;
							int num=0;
							Lantatix.Model.Prop prop=new Lantatix.Model.Prop();
							for(int i=0;i<flistOb.Count;i++){
								LitJson.JsonData mDatas = LitJson.JsonMapper.ToObject (flistOb[i].ToJson());
								id=(int)mDatas["id"];									
								num=(int)mDatas["cnt"];									
								
								
								prop=new Lantatix.Model.Prop(id,num);
								backListProp.Add(prop);
							}
							isLoadData5=true;
						}
					}else if((int)mData["code"]==300){
						isLoadData5=true;
					}
				});
			}catch(Exception e){
				
			}
		}


		/// <summary>
		/// Shows the loading panel, greys the backdrop and steps the dots every half second from
		/// now on.
		/// </summary>
		private void openLoading(){
			loading.SetActive(true);
			InvokeRepeating("loadingShow",0f,0.5f);
			UISprite bgAnchor=GameObject.Find("Abackdrop").GetComponent<UISprite>();
			bgAnchor.color=Color.gray;
		}
		/// <summary>
		/// Undoes openLoading: stops the dot steps, hides the panel and restores the white
		/// backdrop.
		/// </summary>
		private void closeLoading(){
			CancelInvoke("loadingShow");
			loading.SetActive(false);
			UISprite bgAnchor=GameObject.Find("Abackdrop").GetComponent<UISprite>();
			bgAnchor.color=Color.white;
		}

		/// <summary>
		/// Shows as many dots as dotNum, then advances it, wrapping from 3 back to 0; at 0.5
		/// seconds a step, a full cycle takes 2 seconds.
		/// </summary>
		private void loadingShow(){
			if(dotNum==0){
				dot1.SetActive(false);
				dot2.SetActive(false);
				dot3.SetActive(false);
			}else if(dotNum==1){
				dot1.SetActive(true);
				dot2.SetActive(false);
				dot3.SetActive(false);
			}else if(dotNum==2){
				dot1.SetActive(true);
				dot2.SetActive(true);
				dot3.SetActive(false);
			}else if(dotNum==3){
				dot1.SetActive(true);
				dot2.SetActive(true);
				dot3.SetActive(true);
			}
			dotNum++;
			if(dotNum==4){
				dotNum=0;
			}
			
		}
	}
}
