/*
 * Drives a hall-selection screen: the player picks one of four halls (ids 6 to 9), then either
 * searches for a room by number or opens a new one, and after confirming is seated at a desk and
 * sent to scene Sc0005. Every server call goes through the shared PomeloClient. seachRoom,
 * openRoom and enterRoom first send changeArea, and add entryArea when the reply's changeFlag
 * equals Code.OK; whetherEntry and getRoomInfo skip that step. Response callbacks only store
 * values in fields and raise bool flags, and Update polls those flags each frame, clears them and
 * opens OutWindow with the matching buttons. whereHandle records which prompt is showing, so that
 * enter knows which request to send next.
 */
using System;
using UnityEngine;
using Pomelo.DotNetClient;
using Lantatix.Utils;
using SimpleJson;
using LitJson;


namespace Lantatix.Sc0042
{

	public class Sc0042 : MonoBehaviour
	{
		/// <summary>
		/// Fetched again from PomeloClientUtils before each request instead of being cached in
		/// Start.
		/// </summary>
		PomeloClient pclient;
		/// <summary>
		/// Selected hall; 0 means no hall is chosen, and onSeach and onOpen refuse to continue with
		/// it. Replies from searchRoom, openRoom, whetherEntry and getRoomInfo can overwrite it.
		/// </summary>
		private int hallId = 0;
		/// <summary>
		/// Desk number sent by entryDesk; replies from searchRoom, openRoom or whetherEntry fill it
		/// before enterRoom reads it.
		/// </summary>
		private string deskNum = "00000";
		/// <summary>
		/// Sent to entryDesk and copied to MainPanel.model on success. onOpen resets it to 3, and a
		/// code-100 whetherEntry reply replaces it with the server's value.
		/// </summary>
		private   int model     = 3;
		/// <summary>
		/// Marker placed over the chosen hall button; it stays hidden while no hall is selected.
		/// </summary>
		private GameObject gou;

		private UIInput seachInput;
		private UILabel  SeachInfo;
		/// <summary>
		/// Server info text, or an exception message, that Update copies into outInfo when a flag
		/// fires.
		/// </summary>
		String message = string.Empty;
		private bool searchOk = false;
		private bool searchFail = false;
		private bool severError = false;

		private bool openRoomOk = false;
		private bool openRoomFail = false;
		private bool infoOpenRoom = false;
		/// <summary>
		/// Set to 1 for a normal open from onOpen and to 2 when the player confirms after a
		/// code-400 reply; sent to openRoom as "type".
		/// </summary>
		private int  OpenRoomtype = 0;

		private GameObject OutWindow;
		private UILabel    outInfo;
		private GameObject Button_No;
		private GameObject Button_Yes;
		private GameObject Button_OK;

		private bool       isPass = false;
		private bool       isFailed = false;


		private GameObject InfoWindow;
		private bool      isWhetherEntry = false;
		bool       isEntry = false;

		String     hallName6 = string.Empty;
		String     hallName7 = string.Empty;
		String     hallName8 = string.Empty;
		String     hallName9 = string.Empty;
		String     roomName = string.Empty;

		UILabel    daTing;

		bool       isHave = false;
		bool       isNoHave = false;

		/// <summary>
		/// Which Yes/No prompt is showing: 1 after a room is opened, 2 after a code-400 open reply,
		/// 3 after a search hit, 4 after a code-100 whetherEntry reply. Only enter reads it.
		/// </summary>
		int        whereHandle = 0;

		/// <summary>
		/// Looks up scene objects by name and hides the popups before calling getRoomInfo, because
		/// that reply leads Update to write into daTing, gou and seachInput. GameObject.Find
		/// returns only active objects, so each window must be found before it is hidden.
		/// </summary>
		void Start()
		{
			gou	= GameObject.Find ("gou");
			gou.SetActive (false);
			seachInput = GameObject.Find("InputSeach").GetComponent<UIInput>();
			SeachInfo  = GameObject.Find ("SeachInfo").GetComponent<UILabel> ();
			OutWindow  = GameObject.Find ("OutWindow");
			outInfo    = GameObject.Find ("outInfo").GetComponent<UILabel>();
			Button_No  = GameObject.Find ("Button_No");
			Button_Yes = GameObject.Find ("Button_Yes");
			Button_OK  = GameObject.Find ("Button_OK");
			OutWindow.SetActive (false);

			InfoWindow = GameObject.Find ("InfoWindow");
			InfoWindow.SetActive (false);

			daTing = GameObject.Find ("daTing").GetComponent<UILabel> ();

			getRoomInfo ();

		}

		/// <summary>
		/// Each block consumes one flag that a network callback raised. The flag is cleared first
		/// so that its UI change runs only once.
		/// </summary>
		void Update()
		{
			if (Input.GetKeyDown (KeyCode.Escape)) 
			{
				Application.LoadLevel("Sc0003");
			}

			// Search hit: shows Yes/No and sets whereHandle so that a confirmation leads to
			// enterRoom.
			if (searchOk)
			{
				searchOk = false;
				OutWindow.SetActive (true);
				outInfo.text = message;
				Button_OK.SetActive (false);
				Button_No.SetActive (true );
				Button_Yes.SetActive (true);
				whereHandle = 3;
			}

			if (searchFail)
			{
				searchFail = false;
				OutWindow.SetActive (true);
				outInfo.text = message;
				Button_OK.SetActive (true );
				Button_No.SetActive (false);
				Button_Yes.SetActive (false);
			}

			if (severError)
			{
				severError = false;
				OutWindow.SetActive (true);
				outInfo.text = message;
				Button_OK.SetActive (true);
				Button_No.SetActive (false);
				Button_Yes.SetActive (false);
			}


			// Saves the new room to PlayerPrefs as roomNum and roomId, which getRoomInfo sends on
			// the next Start to restore the selection.
			if (openRoomOk)
			{
				openRoomOk = false;
				OutWindow.SetActive (true);
				outInfo.text = message;
				Button_OK.SetActive (false);
				Button_No.SetActive (true );
				Button_Yes.SetActive (true);
				whereHandle = 1;
				seachInput.text = deskNum;
				PlayerPrefs.SetString("roomNum",deskNum);
				PlayerPrefs.SetInt("roomId",hallId);

			}

			if (openRoomFail)
			{
				openRoomFail = false;
				OutWindow.SetActive (true);
				outInfo.text = message;
				Button_OK.SetActive (true );
				Button_No.SetActive (false);
				Button_Yes.SetActive (false);
			}

			// Code 400 from openRoom: confirming here sends openRoom again with OpenRoomtype 2.
			if (infoOpenRoom)
			{
				infoOpenRoom = false;
				OutWindow.SetActive (true);
				outInfo.text = message;
				Button_OK.SetActive (false);
				Button_No.SetActive (true );
				Button_Yes.SetActive (true);
				whereHandle = 2;

			}

			// Desk entered: records Sc0003 as the return scene and passes model to MainPanel
			// before loading Sc0005.
			if (isPass)
			{
				isPass = false;
				AppData.sceneName = "Sc0003";
				Lantatix.Sc0003.MainPanel.model = model;
				Debuger.Log ("=================="+Lantatix.Sc0003.MainPanel.model);
				Application.LoadLevel("Sc0005");
			}

			if (isFailed)
			{
				isFailed = false;
				OutWindow.SetActive (true);
				outInfo.text = message;
				Button_OK.SetActive (true );
				Button_No.SetActive (false);
				Button_Yes.SetActive (false);
			}

			// whetherEntry returned something other than code 100, so openRoom is sent straight
			// away with no prompt; the message stored with this flag is not shown here.
			if (isWhetherEntry)
			{
				isWhetherEntry = false;
				openRoom();
			}


			if (isEntry)
			{
				isEntry = false;
				OutWindow.SetActive (true);
				outInfo.text = message;
				Button_OK.SetActive (false);
				Button_No.SetActive (true );
				Button_Yes.SetActive (true);
				whereHandle = 4;
			}

			// Restores the saved room: the input text comes from roomNum, and hallId and the
			// marker come from roomId. A roomId outside 6 to 9 still sets hallId but leaves the
			// label and marker unchanged.
			if (isHave)
			{
				isHave = false;

				seachInput.text = PlayerPrefs.GetString("roomNum");
				hallId = PlayerPrefs.GetInt("roomId");
				if (PlayerPrefs.GetInt("roomId") == 6) 
				{
					daTing.text = hallName6;
					gou.SetActive(true);
					// The four hall buttons sit in a 2x2 grid: x is -248.2 or -113.2 for the
					// column and y is 97.07 or -12.93 for the row, so halls 6 and 7 share the
					// first row and 8 and 9 the second.
					gou.transform.localPosition = new Vector3 (-248.2f, 97.07f, -1.0f);
				}
				else if (PlayerPrefs.GetInt("roomId") == 7)
				{
					daTing.text = hallName7;
					gou.SetActive(true);
					gou.transform.localPosition = new Vector3 (-113.2f, 97.07f, -1.0f);
				}
				else if (PlayerPrefs.GetInt("roomId") == 8)
				{
					daTing.text = hallName8;
					gou.SetActive(true);
					gou.transform.localPosition = new Vector3 (-248.2f, -12.93f, -1.0f);
				}
				else if (PlayerPrefs.GetInt("roomId") == 9)
				{
					daTing.text = hallName9;
					gou.SetActive(true);
					gou.transform.localPosition = new Vector3 (-113.2f, -12.93f, -1.0f);
				}


			}

			// The saved room was not confirmed, so the selection is cleared and the player must
			// pick a hall again.
			if (isNoHave)
			{
				isNoHave = false;
				hallId = 0;
				daTing.text = string.Empty;
				gou.SetActive(false);
			
			}

		}

		void onBack()
		{
			Application.LoadLevel ("Sc0003");
		}

		void onShare()
		{
			StringUtil.ShareMethod ();
		}

		/// <summary>
		/// The four hall handlers differ only in the id and the marker position; keep them
		/// consistent with the isHave branch in Update.
		/// </summary>
		void onOne()
		{
			hallId = 6;
			gou.SetActive(true);
			gou.transform.localPosition = new Vector3 (-248.2f, 97.07f, -1.0f);
			daTing.text = hallName6;
		}

		void onTwo()
		{
			hallId = 7;
			gou.SetActive(true);
			gou.transform.localPosition = new Vector3 (-113.2f, 97.07f, -1.0f);
			daTing.text = hallName7;
		}

		void onThree()
		{
			hallId = 8;
			gou.SetActive(true);
			gou.transform.localPosition = new Vector3 (-248.2f, -12.93f, -1.0f);
			daTing.text = hallName8;
		}

		void onFour()
		{
			hallId = 9;
			gou.SetActive(true);
			gou.transform.localPosition = new Vector3 (-113.2f, -12.93f, -1.0f);
			daTing.text = hallName9;
		}

		/// <summary>
		/// Checks the trimmed room number before the hall, so an empty input is reported even when
		/// no hall is chosen.
		/// </summary>
		void onSeach()
		{
			if(seachInput.text.Trim() == string.Empty)
			{
				OutWindow.SetActive (true);
				outInfo.text = "包房名不能为空！请输入您要搜索的房间号";
				Button_OK.SetActive (true);
				Button_No.SetActive (false);
				Button_Yes.SetActive (false);
				return;
			}

			SeachInfo.text = "请输入房间号：";
			if (hallId == 0) 
			{
				OutWindow.SetActive (true);
				outInfo.text = "请选择左边的大厅！";
				Button_OK.SetActive (true);
				Button_No.SetActive (false);
				Button_Yes.SetActive (false);
				return;
			}

			seachRoom ();

		}

		void onOpen()
		{


			// OpenRoomtype is reset to 1 even if the hall check then fails; model returns to 3
			// only once a hall is set.
			OpenRoomtype = 1;
			if (hallId == 0) 
			{
				OutWindow.SetActive (true);
				outInfo.text = "请选择左边的大厅！";
				Button_OK.SetActive (true);
				Button_No.SetActive (false);
				Button_Yes.SetActive (false);
				return;
			}

			model = 3;

			whetherEntry ();
		}

		void onOpenRecord()
		{
			Application.LoadLevel ("Sc0421");
		}

		void closeWindow()
		{
			OutWindow.SetActive (false);
		}

		/// <summary>
		/// Dispatches on whereHandle as set by the last prompt; 0 (no prompt yet) does nothing.
		/// whereHandle is not reset here, so calling this again repeats the same request.
		/// </summary>
		void enter()
		{
			if (whereHandle == 1) 
			{
				enterRoom ();
			}
			else if(whereHandle == 2)
			{
				OpenRoomtype = 2;
				openRoom();
			}
			else if(whereHandle == 3)
			{
				enterRoom();
			}
			else if(whereHandle == 4)
			{
				enterRoom();
			}
		}

		void onInstruction()
		{
			InfoWindow.SetActive (true);
		}

		void closeInfo()
		{
			InfoWindow.SetActive (false);
		}



		/// <summary>
		/// Request chain: changeArea to the hall, entryArea only when changeFlag equals Code.OK,
		/// then searchRoom with the trimmed input. If changeArea or entryArea returns a code other
		/// than Code.OK, no further request is sent and no flag is raised.
		/// </summary>
		void seachRoom ()
		{
			try{
				pclient = PomeloClientUtils.getPclient ();
				JsonObject jsonObj0 = new JsonObject ();

				jsonObj0.Add ("targetHid", hallId);
				jsonObj0.Add ("playerId", AppData.playerId);

				pclient.request ("area.playerHandler.changeArea", jsonObj0, (data) => {
					string str = data.ToString  ();
					Debuger.Log (str);
					JsonData dat0 = JsonMapper.ToObject(str);

					if((int)dat0["code"] == Code.OK)
					{
						if((int)dat0["changeFlag"] == Code.OK) 
						{
							JsonObject jsonObj1 = new JsonObject ();
							jsonObj1.Add ("playerId", AppData.playerId);
							jsonObj1.Add ("nickname", AppData.nickname);

							pclient.request ("area.playerHandler.entryArea", jsonObj1, (data1) => {

								JsonData dat1 = JsonMapper.ToObject(data1.ToString  ());

								if((int)dat1["code"] == Code.OK) 
								{
									pclient = PomeloClientUtils.getPclient ();
									JsonObject jsonObj2 = new JsonObject ();

									jsonObj2.Add ("playerId", AppData.playerId);
									jsonObj2.Add ("hallId", hallId);
									jsonObj2.Add ("deskNum", seachInput.text.Trim());

									pclient.request ("area.playerHandler.searchRoom", jsonObj2, (data2) => {

										string str2 = data2.ToString  ();
										Debuger.Log (str2);
										JsonData dat2 = JsonMapper.ToObject(str2);

										// Only Code.OK stores deskNum and hallId from the reply.
										// Code 300 and every other code both show message, through
										// separate flags.
										if((int)dat2["code"] == Code.OK) 
										{

											deskNum	  = (string)dat2["deskNum"];
											hallId  = (int)dat2["hallId"];
											message = (string)dat2["info"];
											searchOk = true;
										}
										else if((int)dat2["code"] == 300) 
										{

											message = (string)dat2["info"];
											searchFail = true;
										}
										else
										{
											message = (string)dat2["info"];
											severError = true;
										}
									});

								}
							});
						}
						else
						{

							// changeFlag was not OK, so entryArea is skipped and the search goes
							// out directly, with the same reply handling.
							pclient = PomeloClientUtils.getPclient ();
							JsonObject jsonObj2 = new JsonObject ();

							jsonObj2.Add ("playerId", AppData.playerId);
							jsonObj2.Add ("hallId", hallId);
							jsonObj2.Add ("deskNum", seachInput.text.Trim());

							pclient.request ("area.playerHandler.searchRoom", jsonObj2, (data2) => {

								string str2 = data2.ToString  ();
								Debuger.Log (str2);
								JsonData dat2 = JsonMapper.ToObject(str2);

								if((int)dat2["code"] == Code.OK) 
								{

									deskNum	  = (string)dat2["deskNum"];
									hallId  = (int)dat2["hallId"];
									message = (string)dat2["info"];
									searchOk = true;
								}
								else if((int)dat2["code"] == 300) 
								{

									message = (string)dat2["info"];
									searchFail = true;
								}
								else
								{
									message = (string)dat2["info"];
									severError = true;
								}
							});
						}
					}
				});

			}catch(Exception e2)
			{
				// Catches exceptions thrown while getting the client or sending the request, and
				// shows the message through severError.
				message = e2.Message;
				severError = true;
			}
		}

		/// <summary>
		/// Uses the same changeArea and entryArea steps as seachRoom, then sends openRoom with
		/// hallId, OpenRoomtype and playerId. Code.OK stores deskNum and hallId for enterRoom, 300
		/// shows message, and 400 asks for confirmation; any other code raises no flag.
		/// </summary>
		void openRoom()
		{
			try{
				pclient = PomeloClientUtils.getPclient ();
				JsonObject jsonObj0 = new JsonObject ();

				jsonObj0.Add ("targetHid", hallId);
				jsonObj0.Add ("playerId", AppData.playerId);

				pclient.request ("area.playerHandler.changeArea", jsonObj0, (data) => {
					string str = data.ToString  ();
					Debuger.Log (str);
					JsonData dat0 = JsonMapper.ToObject(str);

					if((int)dat0["code"] == Code.OK)
					{
						if((int)dat0["changeFlag"] == Code.OK) 
						{
							JsonObject jsonObj1 = new JsonObject ();
							jsonObj1.Add ("playerId", AppData.playerId);
							jsonObj1.Add ("nickname", AppData.nickname);

							pclient.request ("area.playerHandler.entryArea", jsonObj1, (data1) => {

								JsonData dat1 = JsonMapper.ToObject(data1.ToString  ());

								if((int)dat1["code"] == Code.OK) 
								{
									pclient = PomeloClientUtils.getPclient ();
									JsonObject jsonObj2 = new JsonObject ();

									jsonObj2.Add ("hallId", hallId);
									jsonObj2.Add ("type", OpenRoomtype);
									jsonObj2.Add ("playerId", AppData.playerId);

									pclient.request ("area.playerHandler.openRoom", jsonObj2, (data2) => {
										
										string str2 = data2.ToString  ();
										Debuger.Log (str2);
										JsonData dat2 = JsonMapper.ToObject(str2);
										
										if((int)dat2["code"] == Code.OK) 
										{
											deskNum	  = (string)dat2["deskNum"];
											hallId  = (int)dat2["hallId"];
											message = (string)dat2["info"];
											openRoomOk = true;
										}
										else if((int)dat2["code"] == 300) 
										{
											message = (string)dat2["info"];
											openRoomFail = true;
										}
										else if((int)dat2["code"] == 400) 
										{
											message = (string)dat2["info"];
											infoOpenRoom = true;
										}
									});

								}
							});
						}
						else
						{
							pclient = PomeloClientUtils.getPclient ();
							JsonObject jsonObj2 = new JsonObject ();
							
							jsonObj2.Add ("hallId", hallId);
							jsonObj2.Add ("type", OpenRoomtype);
							jsonObj2.Add ("playerId", AppData.playerId);
							
							pclient.request ("area.playerHandler.openRoom", jsonObj2, (data2) => {
								
								string str2 = data2.ToString  ();
								Debuger.Log (str2);
								JsonData dat2 = JsonMapper.ToObject(str2);
								
								if((int)dat2["code"] == Code.OK) 
								{
									deskNum	  = (string)dat2["deskNum"];
									hallId  = (int)dat2["hallId"];
									message = (string)dat2["info"];
									openRoomOk = true;
								}
								else if((int)dat2["code"] == 300) 
								{
									message = (string)dat2["info"];
									openRoomFail = true;
								}
								else if((int)dat2["code"] == 400) 
								{
									message = (string)dat2["info"];
									infoOpenRoom = true;
								}
							});
						}
					}
				});
				
			}catch(Exception e2)
			{
				
			}
		}

		/// <summary>
		/// Uses the same steps first, then sends entryDesk with hallId, model, deskNum, playerId
		/// and zpFlag 1. message is read from info before the code check, so both isPass and
		/// isFailed come with text.
		/// </summary>
		void enterRoom()
		{
			try{
				pclient = PomeloClientUtils.getPclient ();
				JsonObject jsonObj0 = new JsonObject ();
				
				jsonObj0.Add ("targetHid", hallId);
				jsonObj0.Add ("playerId", AppData.playerId);
				
				pclient.request ("area.playerHandler.changeArea", jsonObj0, (data) => {
					string str = data.ToString  ();
					Debuger.Log (str);
					JsonData dat0 = JsonMapper.ToObject(str);
					
					if((int)dat0["code"] == Code.OK)
					{
						if((int)dat0["changeFlag"] == Code.OK) 
						{
							JsonObject jsonObj1 = new JsonObject ();
							jsonObj1.Add ("playerId", AppData.playerId);
							jsonObj1.Add ("nickname", AppData.nickname);
							
							pclient.request ("area.playerHandler.entryArea", jsonObj1, (data1) => {
								
								JsonData dat1 = JsonMapper.ToObject(data1.ToString  ());
								
								if((int)dat1["code"] == Code.OK) 
								{
									
									pclient = PomeloClientUtils.getPclient ();
									JsonObject jsonObj2 = new JsonObject ();
									
									jsonObj2.Add ("hallId", hallId);
									jsonObj2.Add ("model", model);
									jsonObj2.Add ("deskNum", deskNum);
									jsonObj2.Add ("playerId", AppData.playerId);
									jsonObj2.Add ("zpFlag", 1);
									
									pclient.request ("area.playerHandler.entryDesk", jsonObj2, (data2) => {
										
										JsonData dat2 = JsonMapper.ToObject(data2.ToString  ());
										message = (string)dat2["info"];
										if((int)dat2["code"] == Code.OK) 
										{
											isPass = true;

										}
										else
										{

											isFailed = true;
										}
									});
									
								}
							});
						}  
						else
						{
							
							pclient = PomeloClientUtils.getPclient ();
							JsonObject jsonObj2 = new JsonObject ();
							
							jsonObj2.Add ("hallId", hallId);
							jsonObj2.Add ("model", model);
							jsonObj2.Add ("deskNum", deskNum);
							jsonObj2.Add ("playerId", AppData.playerId);
							jsonObj2.Add ("zpFlag", 1);

							pclient.request ("area.playerHandler.entryDesk", jsonObj2, (data2) => {
								
								JsonData dat2 = JsonMapper.ToObject(data2.ToString  ());
								message = (string)dat2["info"];
								if((int)dat2["code"] == Code.OK) 
								{
									isPass = true;

								}
								else
								{
									
									isFailed = true;
								}
							});
						}
					}
				});
				
			}catch(Exception e2)
			{
				message = e2.Message;
				isFailed = true;
			}
		}

		/// <summary>
		/// A code-100 reply carries hallId, model and deskNum, which replace the local values so
		/// that a confirmation enters that desk through enterRoom. Any other code sets
		/// isWhetherEntry, and Update then calls openRoom.
		/// </summary>
		void whetherEntry()
		{
			try{
				pclient = PomeloClientUtils.getPclient ();
				JsonObject jsonObj0 = new JsonObject ();
				
				jsonObj0.Add ("hallId", hallId);
				jsonObj0.Add ("playerId", AppData.playerId);

				pclient.request ("area.playerHandler.whetherEntry", jsonObj0, (data) => {
					string str = data.ToString  ();
					Debuger.Log (str);
					JsonData dat0 = JsonMapper.ToObject(str);
					
					if((int)dat0["code"] == 100) 
					{
						message = (string)dat0["info"];
						hallId  = (int)dat0["hallId"];
						model  = (int)dat0["model"];
						deskNum = (string)dat0["deskNum"];
						isEntry = true;
					}
					else
					{

						isWhetherEntry = true;
						message = (string)dat0["info"];
					}
				});
				
			}catch(Exception e2)
			{
				
			}
		}

		/// <summary>
		/// Sends the room saved in PlayerPrefs, or the defaults of GetInt and GetString if nothing
		/// was saved. The hall names are read from the reply whatever the code; only the flag that
		/// gets raised differs.
		/// </summary>
		void getRoomInfo()
		{
			try{
				pclient = PomeloClientUtils.getPclient ();
				JsonObject jsonObj0 = new JsonObject ();

				jsonObj0.Add ("playerId", AppData.playerId);
				jsonObj0.Add ("hallId", PlayerPrefs.GetInt("roomId"));
				jsonObj0.Add ("deskNum", PlayerPrefs.GetString("roomNum"));

				pclient.request ("area.custHandler.getRoomInfo", jsonObj0, (data) => {
					string str = data.ToString  ();
					Debuger.Log (str);
					JsonData dat0 = JsonMapper.ToObject(str);

					if((int)dat0["code"] == Code.OK) 
					{
						hallName6 = (string)dat0["hallName6"];
						hallName7 = (string)dat0["hallName7"];
						hallName8 = (string)dat0["hallName8"];
						hallName9 = (string)dat0["hallName9"];
						isHave = true;
					}
					else
					{
						hallName6 = (string)dat0["hallName6"];
						hallName7 = (string)dat0["hallName7"];
						hallName8 = (string)dat0["hallName8"];
						hallName9 = (string)dat0["hallName9"];
						isNoHave = true;

					}
				});
				
			}catch(Exception e2)
			{
				
			}
		}
	}
}
