/*
 * Shows the player's props in the fixed slots under PropGrid. Start hides the grid and requests
 * the prop list; the callback fills backList and raises isLoadData, and Update then shows the grid
 * and fills the slots once.
 */
using UnityEngine;
using Lantatix.Utils;
using Lantatix.Model;
using System.Collections.Generic;
using Pomelo.DotNetClient;
using SimpleJson;
using LitJson;
using System;

namespace Lantatix.Sc0039
{
	public class MyPackageList : MonoBehaviour
	{
		private PomeloClient pclient;
		private GameObject propGrid;
		private List<Prop> backList = new List<Prop>();
		private int allNum = 5;
		private bool isLoadData=false;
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
			propGrid =GameObject.Find("PropGrid");
			// The grid stays hidden until a usable reply arrives; a non-OK code, a missing
			// propItems or an exception leaves it hidden.
			propGrid.SetActive(false);
			GetPackageInfo();
		}
		
		// Update is called once per frame
		void Update ()
		{
			if (isLoadData) {
				propGrid.SetActive(true);
				IniMyPackage();
				isLoadData=false;
			}
			
			if (Input.GetKeyDown(KeyCode.Escape)){
				Application.LoadLevel("Sc0003");
			}
		}
		
		private void OnGoHome(){
			Application.LoadLevel("Sc0003");
		}

		#region 取出玩家的道具信息
		/// <summary>
		/// 取出玩家的道具信息
		/// </summary>
		private void IniMyPackage(){
			GameObject goOb;
			for(int i=0; i<propGrid.transform.childCount; i++){
				goOb = propGrid.transform.GetChild(i).gameObject;
				if(i<backList.Count){
					goOb.transform.FindChild("pNum").GetComponent<UILabel>().text=backList[i].propNum.ToString();
					goOb.transform.Find("Spropbg").GetComponent<UISprite>().spriteName="prop"+backList[i].id.ToString();
					string propName=InitDataUtil.getPropName(backList[i].id);
					goOb.transform.Find("propName").GetComponent<UILabel>().text=propName;
				}else{
					goOb.SetActive(false);
				}
			}
		}
		#endregion
		
		#region 从后台获得数据
		/// <summary>
		/// Asks geProp for AppData.playerId and stores each item's id and cnt as a Prop, in reply
		/// order.
		/// </summary>
		private void GetPackageInfo(){
			try
			{
				pclient = PomeloClientUtils.getPclient();
				
				JsonObject jsonObject = new JsonObject();
				jsonObject.Add("playerId", AppData.playerId);
				pclient.request("area.custHandler.geProp", jsonObject, delegate(JsonObject data) {
					string str =data.ToString();
					Debuger.Log(str);
					JsonData proplist = JsonMapper.ToObject(str);
					int code = (int)proplist["code"];
					if(code==Code.OK){
						JsonData propItems = proplist["propItems"];//玩家的道具列表
						if(propItems!=null){
							int id=0;
							int prop_num=0;
							Prop prop=new Prop();
							for(int i=0;i<propItems.Count;i++){
								JsonData item = JsonMapper.ToObject(propItems[i].ToJson());//道具的详情
								id = (int)item["id"];
								prop_num=(int)item["cnt"];
								prop=new Prop(id,prop_num);
								backList.Add(prop);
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
	}
}
