/*
 * Shows a ranking list like the current-rank screen, but opens on rank type 2 and its tabs request
 * types 2, 5, 6, 7 and 8. Each tab clears the rows, replaces rankList and sends a request. The
 * reply fills the list captured at send time, and only if that list is still current. Update then
 * rebuilds the rows, marks the player's row and scrolls it into view. Escape or the back handler
 * load scene Sc0009.
 */
using UnityEngine;
using System.Collections;
using Lantatix.Utils;
using Pomelo.DotNetClient;
using SimpleJson;
using System;
using LitJson;
using Lantatix.Model;

namespace Lantatix.Sc0092
{
	public class Sc0092 : MonoBehaviour 
	{	
			private bool isRankOk;
			/// <summary>
			/// Created with the instance, so the first request from Start has a list to capture and
			/// fill.
			/// </summary>
			private ArrayList rankList = new ArrayList();
			private UIPanel panelRank;
		
			private PomeloClient pclient;
			
			private GameObject goGrid;
			
			private int myIndex;
		
			void Start () 
			{
				foreach(UIButtonSound uibs in GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>())
					{
						uibs.volume = PlayerPrefs.GetFloat("soundValue");
				 		// Sound is off when the stored value is 1 and on otherwise, including when
				 		// the key was never saved.
				 		if(PlayerPrefs.GetInt("sound")==1)
				        {
				           uibs.enabled = false; 
				        }
				        else
				        {
				          uibs.enabled = true; 
				        }
					}
					
				goGrid = GameObject.Find("LastRank");
					
				panelRank = GameObject.Find("PanelLastRank").GetComponent<UIPanel>();
				// Scales a 799×449 base. At 1280×720 the clip width becomes 700000*1280/799, about
				// 1,121,400.
				float screenScaleX = (float)Screen.width/799f;
				float screenScaleY = (float)Screen.height/449f;
				panelRank.clipRange = new Vector4(0f ,-19000*screenScaleX, 700000*screenScaleX, 252000*screenScaleY);
				
				getLastRank(2);
			}
	
			
			void Update () 
			{
				
				if (Input.GetKeyDown (KeyCode.Escape))
				{
					Application.LoadLevel ("Sc0009");
				}
				
				 
					
					if (isRankOk)
					{
						isRankOk = false;
						
						// Destroy is deferred to the end of the frame, so childCount does not
						// shrink while this loop runs.
						for(int i = 0; i < goGrid.transform.childCount; i++) 
						{
								Destroy(goGrid.transform.GetChild(i).gameObject);
						}
						// The grid is put back at its top before the rows are rebuilt.
						goGrid.transform.localPosition = new Vector3(0,72.36f,0);
						myIndex = 0;
						if (goGrid.transform.childCount > 0) 
						{
							for(int i = 0; i < goGrid.transform.childCount; i++) 
							{
								Destroy(goGrid.transform.GetChild(i).gameObject);
							}
						}
						for(int j = 0; j < rankList.Count; j++)
						{
							var obj_lastRankText = UnityEngine.Object.Instantiate(Resources.Load("Sc0092/lastRank")) as GameObject;
							// Unique row names let each row's parts be found by path.
							obj_lastRankText.name = "lastRank_" + j;
							obj_lastRankText.transform.parent =  GameObject.Find("LastRank").transform;
							GameObject goLastRankText =  GameObject.Find(obj_lastRankText.name);
							goLastRankText.transform.localPosition = new Vector3(0,0,-1);
							goLastRankText.transform.localScale = new Vector3(1,1,1);
							
							// A single digit covers ranks 1 to 9. Rank 10 (j = 9) shows n1 then
							// n0.
							if(j<9)
							{
								GameObject.Find(obj_lastRankText.name + "/NumObj/Num1Sprite").GetComponent<UISprite>()
								.spriteName = "n" +(j+1).ToString();
								GameObject.Find(obj_lastRankText.name + "/NumObj/Num2Sprite").GetComponent<UISprite>()
								.enabled = false;
							}
							else
							{
								GameObject.Find(obj_lastRankText.name + "/NumObj/Num1Sprite").GetComponent<UISprite>()
								.spriteName = "n" +((j+1)/10).ToString();
								GameObject.Find(obj_lastRankText.name + "/NumObj/Num2Sprite").GetComponent<UISprite>()
								.spriteName = "n" +((j+1)%10).ToString() ;
							}
							GameObject.Find(obj_lastRankText.name + "/heand").GetComponent<UISprite>()
								.spriteName = "head"+((Rank)rankList[j]).roleId;
							GameObject.Find(obj_lastRankText.name + "/level").GetComponent<UISprite>()
								.spriteName = "title"+((Rank)rankList[j]).level ;
							GameObject.Find(obj_lastRankText.name + "/nickname").GetComponent<UILabel>()
								.text = ((Rank)rankList[j]).nickname;
							GameObject.Find(obj_lastRankText.name + "/rankNum").GetComponent<UILabel>()
								.text = ((Rank)rankList[j]).score.ToString();
							GameObject.Find(obj_lastRankText.name + "/jiNum").GetComponent<UILabel>()
								.text = ((Rank)rankList[j]).zhuoj.ToString();
								
							int rankNumLenght = ((Rank)rankList[j]).score.ToString().Length - 1;
							
							// Highlights the player by nickname equality; myIndex stays 0 when the
							// player is absent.
							if(((Rank)rankList[j]).nickname.Equals(AppData.nickname))
							{
								GameObject.Find(obj_lastRankText.name + "/NumObj/titleSprite").GetComponent<UISprite>()
								.spriteName = "my";
								
								myIndex =j;
							}
							
						}
						// Lets UIGrid lay out the new rows.
						goGrid.GetComponent<UIGrid>().repositionNow = true;
						
						for(int i = 0; i < goGrid.transform.childCount; i++) 
						{
								goGrid.transform.GetChild(i).transform.localScale = new Vector3(1,1,1);
						}
						// Four rows or fewer fit, so dragging is turned off.
						if(rankList.Count<=4)
						{
							GameObject.Find("PanelLastRank").GetComponent<UIDraggablePanel>().enabled = false;
						}	
						else
						{
							GameObject.Find("PanelLastRank").GetComponent<UIDraggablePanel>().enabled = true ;
						}
						// At myIndex 10 the grid moves up (10-4)*75+26 = 476 units, bringing the
						// player's row into view.
						if(myIndex>=4)
						{
							goGrid.transform.localPosition = new Vector3(goGrid.transform.localPosition.x,
							                                             goGrid.transform.localPosition.y + (myIndex-4)*75+26,0);
						}
					}
			}
			

			
			/// <summary>
			/// Same rank type as Start uses, so this tab reloads the opening list.
			/// </summary>
			private void onYueRank()
			{
				for(int i = 0; i < goGrid.transform.childCount; i++) 
				{
					Destroy(goGrid.transform.GetChild(i).gameObject);
				}
				rankList = new ArrayList();
				getLastRank(2);
			}
			
			/// <summary>
			/// Each tab handler clears the rows and swaps in a fresh list, so a late reply for the
			/// old tab adds nothing.
			/// </summary>
			private void onLastZhou()
			{
				for(int i = 0; i < goGrid.transform.childCount; i++) 
				{
					Destroy(goGrid.transform.GetChild(i).gameObject);
				}
				rankList = new ArrayList();
				getLastRank(5);
			}
			
			
			private void onLastYue()
			{
				for(int i = 0; i < goGrid.transform.childCount; i++) 
				{
					Destroy(goGrid.transform.GetChild(i).gameObject);
				}
				rankList = new ArrayList();
				getLastRank(6);
			}
			
			private void onLastJi()
			{
				for(int i = 0; i < goGrid.transform.childCount; i++) 
				{
					Destroy(goGrid.transform.GetChild(i).gameObject);
				}
				rankList = new ArrayList();
				getLastRank(7);
			}
			private void onLastYear()
			{
				for(int i = 0; i < goGrid.transform.childCount; i++) 
				{
					Destroy(goGrid.transform.GetChild(i).gameObject);
				}
				rankList = new ArrayList();
				getLastRank(8);
			}
			
		private void onBack()
		{
			
				Application.LoadLevel("Sc0009");
		}
		
			
		
		
		private void getLastRank(int rankType)
			    {
			    	try 
					{
						pclient = PomeloClientUtils.getPclient();
						JsonObject json = new JsonObject();
					    json.Add("rankType",rankType);
					    json.Add("playerId",AppData.playerId);
						// The callback fills this captured list, not whatever rankList holds when
						// the reply arrives.
						ArrayList list = rankList;
						pclient.request("area.matchHandler.getRank",json,(JsonObject data)=>{
							
							string jsonStr = data.ToString();
							Debuger.Log(jsonStr);
							JsonData j = JsonMapper.ToObject(jsonStr);
							// A reply for a tab left since (its list replaced) is dropped.
							if ((int)j["code"] == Code.OK && list == rankList)
							{    
							 
								JsonData jsonArray =  j["rankArr"];
								// Rows keep the reply's order, which sets the rank numbers shown.
								for(int i = 0;i < jsonArray.Count;i++)
							   {
							   		JsonData jsonRank = JsonMapper.ToObject(jsonArray[i].ToJson());
							   		int roleId = (int)jsonRank["roleId"];
							   		string name = (string)jsonRank["nickname"];
							   		int level = (int)jsonRank["level"];
							   		int score = (int)jsonRank["score"];
							   		int zhuoj = (int)jsonRank["jiNum"];
							   		Rank rank = new Rank(roleId,name,level,score,zhuoj);
							   		list.Add(rank);
							   }
							   // Raised after the list is complete, so the rebuild in Update sees
							   // every entry.
							   isRankOk = true ;
							}
							
							return ;
						});
					}
					catch (Exception) 
					{
						return;
					}
					
			}
	
	}
}
