/*
 * Shows the player's room-opening records in a scrollable NGUI grid. Awake polls getOpenRecord
 * every 2 seconds. The first OK reply that finds the list still empty reformats each remark,
 * stores it, and sets isOK. Update then builds one row per record from the Sc0421/record prefab,
 * repositions the grid, allows dragging for more than five rows, and shows an empty-list note when
 * there are no records. The next poll that finds the list filled cancels the repeat. If the server
 * returns no records, the list stays empty and polling goes on.
 */
using System;
using UnityEngine;
using System.Collections;
using Pomelo.DotNetClient;
using Lantatix.Utils;
using SimpleJson;
using LitJson;

namespace Lantatix.Sc0421
{
	public class Sc0421 : MonoBehaviour {
		
		private PomeloClient pclient;
		
		private bool isOK = false;
		
		private ArrayList openRecordArr = new ArrayList();
		
		//record列表
		private GameObject Records;
		//拖动面板
		private GameObject panelDarg;
		
		private UILabel RecordsInfo;
	
		void Awake() {
			//刷新数据
			InvokeRepeating("getOpenRecord", 0, 2.0F);
		}
		
		void Start () {
			
			Records = GameObject.Find("Records");
			
			panelDarg = GameObject.Find("Panel_OpenRecord");
			
			RecordsInfo = GameObject.Find("RecordsInfo").GetComponent<UILabel>();
			
			UIPanel panel = panelDarg.GetComponent<UIPanel>();
			// The clip values scale with Screen.width/890 and Screen.height/509, so at 890×509
			// both factors are 1.
			panel.clipRange = new Vector4(0, -27000f * Screen.height / 509f, 700000f * Screen.width / 890f, 300000f * Screen.height / 509f);
		}
		
		void Update () {
			
			if(Input.GetKeyDown(KeyCode.Escape))
			{	
				Application.LoadLevel("Sc0042");
			}
			
			//获取开房信息是否成功
			if(isOK)
			{
				isOK = false;
				// Rows are appended to Records, and no earlier rows are removed here.
				for(int i = 0; i < openRecordArr.Count; i++)
				{
					GameObject record = (GameObject)Instantiate(Resources.Load("Sc0421/record"));
	  				record.name = "record" + i;
					record.transform.parent = Records.transform;
					
					// The new row is found again by its unique name "record"+i, then reset to zero
					// local position and unit scale under its parent.
					GameObject recordYet = GameObject.Find(record.name);
					recordYet.transform.localPosition = new Vector3(0, 0, 0);
					recordYet.transform.localScale = new Vector3(1, 1, 1);
					
					GameObject lable = GameObject.Find(recordYet.name + "/Label");
					// Rows are numbered from 1 with a "、" separator, e.g. "1、" for the first
					// record.
					lable.GetComponent<UILabel>().text = (i+1) + "、" + openRecordArr[i];	
				}
				
				Records.GetComponent<UIGrid>().repositionNow = true;
				
				// With five rows or fewer, dragging stays off and the panel cannot scroll.
				if(openRecordArr.Count > 5)
				{
					panelDarg.GetComponent<UIDraggablePanel>().enabled = true;
				}
				else 
				{
					panelDarg.GetComponent<UIDraggablePanel>().enabled = false;
				}
				
				if(openRecordArr.Count == 0)
				{
					RecordsInfo.enabled = true;
					RecordsInfo.text = "您还没有开房记录哦！";
				}
				else 
				{
					RecordsInfo.enabled = false;
				}
				
			}	
		}
		
		private void onBack() {
				
			Application.LoadLevel("Sc0042");	
			
		}	
		
		private void getOpenRecord()
		{
			try {
				// Requests go out only while no records are stored; once the list is filled, the
				// else branch stops the repeating call.
				if(openRecordArr.Count <= 0)
				{
					
					pclient = PomeloClientUtils.getPclient();
		
					JsonObject msg = new JsonObject();
		
					msg.Add("playerId", AppData.playerId);
		
					pclient.request("area.custHandler.getOpenRecord", msg, (JsonObject data) => {
			
						string jsonStr = data.ToString();
		
						Debuger.Log(jsonStr);
						
						JsonData dataObj = JsonMapper.ToObject(jsonStr);
						
						// Polls outrun a slow server; only the reply that finds the list still
						// empty fills it, so the records are not added twice.
						if ((int)dataObj["code"] == Code.OK && openRecordArr.Count <= 0)
						{
							JsonData openRecords = dataObj["openRecords"];
							for(int i = 0; i < openRecords.Count; i++)
							{
								JsonData openRecordObj = JsonMapper.ToObject(openRecords[i].ToJson());
								string str = (string)openRecordObj["remark"];
				
								// Each Remove counts on the already shortened string, 16
								// characters in all, so a remark needs at least 40 characters, or
								// a Remove throws.
								str = str.Remove(1, 5);
								str = str.Remove(12, 3);
								str = str.Remove(13, 5);
								str = str.Remove(24, 3);
				
								// Every dash becomes 月 and every space becomes 日, across the whole
								// shortened string.
								str = str.Replace("-", "月");
								str = str.Replace(" ", "日");
	  		
								openRecordArr.Add(str);
								
							}
							
							isOK = true;
						} 
					});
				}
				else
				{
					CancelInvoke("getOpenRecord");
				}
			} catch (Exception e) {
			}
			
		}
	}
}
