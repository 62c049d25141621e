/*
 * Shows a ranking list. On start it applies the saved sound setting to every button, scales the
 * clip area to the screen and requests rank type 1. Each tab handler clears the rows, replaces
 * rankList and requests another type (5, 2, 3 or 4). The reply callback fills the list captured
 * when the request was sent and raises isRankOk. Update then builds one prefab row per entry,
 * marks the player's own row and scrolls it into view. Escape or the back handler load scene
 * Sc0009.
 */
using UnityEngine;
using System.Collections;
using Lantatix.Utils;
using Pomelo.DotNetClient;
using SimpleJson;
using System;
using LitJson;
using Lantatix.Model;

namespace Lantatix.Sc0091
{
	public class Sc0091 : MonoBehaviour 
	{			private PomeloClient pclient;
				/// <summary>
				/// Replaced rather than cleared on each tab switch. The callback compares its
				/// captured list against this field.
				/// </summary>
				private ArrayList rankList;
				private bool isRankOk;
				private GameObject goGrid;
				private int myIndex;
				private UIPanel panelRank;
			
				void Start () 
				{	
					foreach(UIButtonSound uibs in GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>())
					{
						uibs.volume = PlayerPrefs.GetFloat("soundValue");
				 		// A stored value of 1 turns button sounds off. Any other value, including
				 		// an unset key (read as 0), leaves them on.
				 		if(PlayerPrefs.GetInt("sound")==1)
				        {
				           uibs.enabled = false; 
				        }
				        else
				        {
				          uibs.enabled = true; 
				        }
					}
					
					rankList = new ArrayList();
					goGrid = GameObject.Find("MathRank");
					
					panelRank = GameObject.Find("PanelRank").GetComponent<UIPanel>();
					// Scale factors against a 799×449 base. At 1598×898 both are 2, which doubles
					// every clip value.
					float screenScaleX = (float)Screen.width/799f;
					float screenScaleY = (float)Screen.height/449f;
					panelRank.clipRange = new Vector4(0f ,-19000*screenScaleX, 700000*screenScaleX, 252000*screenScaleY);
								
					getRank(1);
	           		
				}
	
				
				void Update () 
				{
					
					if (Input.GetKeyDown (KeyCode.Escape))
					{
						Application.LoadLevel ("Sc0009");
					}
					
					if(isRankOk)
					{
						isRankOk = false;
						// Destroy only takes effect at the end of the frame, so childCount stays
						// fixed during the loop and every old row is removed.
						if(goGrid.transform.childCount > 0) 
						{
							for(int i = 0; i < goGrid.transform.childCount; i++) 
							{
								Destroy(goGrid.transform.GetChild(i).gameObject);
							}
						}
						// The grid returns to its top position before the new rows are added.
						goGrid.transform.localPosition = new Vector3(0,72.36f,0);
						myIndex = 0;
						for(int j = 0; j < rankList.Count; j++)
						{
							var obj_rankText = UnityEngine.Object.Instantiate(Resources.Load("Sc0091/rank")) as GameObject;
							// A unique row name lets its child parts be found by path below.
							obj_rankText.name = "rank_" + j;
							obj_rankText.transform.parent =  GameObject.Find("MathRank").transform;
							GameObject goRankText =  GameObject.Find(obj_rankText.name);
							goRankText.transform.localPosition = new Vector3(0,0,-1);
							goRankText.transform.localScale = new Vector3(1,1,1);
							
							// Ranks 1 to 9 use one digit sprite and hide the second. From 10 on,
							// two are used: rank 23 (j = 22) shows n2 then n3.
							if(j<9)
							{
								GameObject.Find(obj_rankText.name + "/NumObj/Num1Sprite").GetComponent<UISprite>()
								.spriteName = "n" +(j+1).ToString();
								GameObject.Find(obj_rankText.name + "/NumObj/Num2Sprite").GetComponent<UISprite>()
								.enabled = false;
							}
							else
							{
								GameObject.Find(obj_rankText.name + "/NumObj/Num1Sprite").GetComponent<UISprite>()
								.spriteName = "n" +((j+1)/10).ToString();
								GameObject.Find(obj_rankText.name + "/NumObj/Num2Sprite").GetComponent<UISprite>()
								.spriteName = "n" +((j+1)%10).ToString() ;
							}
							GameObject.Find(obj_rankText.name + "/heand").GetComponent<UISprite>()
								.spriteName = "head"+((Rank)rankList[j]).roleId;
							GameObject.Find(obj_rankText.name + "/level").GetComponent<UISprite>()
								.spriteName = "title"+((Rank)rankList[j]).level ;
							GameObject.Find(obj_rankText.name + "/nickname").GetComponent<UILabel>()
								.text = ((Rank)rankList[j]).nickname;
							GameObject.Find(obj_rankText.name + "/jiNum").GetComponent<UILabel>()
								.text =  (((Rank)rankList[j]).zhuoj).ToString();
							GameObject.Find(obj_rankText.name + "/rankNum").GetComponent<UILabel>()
								.text = (((Rank)rankList[j]).score).ToString();
								
							int rankNumLenght = ((Rank)rankList[j]).score.ToString().Length - 1;
							// The player's row is matched by nickname. If there are duplicates,
							// the last match wins. If the player is absent, myIndex stays 0 and no
							// scroll happens.
							if(((Rank)rankList[j]).nickname.Equals(AppData.nickname))
							{
								GameObject.Find(obj_rankText.name + "/NumObj/titleSprite").GetComponent<UISprite>()
								.spriteName = "my";
								
								myIndex = j;
							}
							
						}
						goGrid.GetComponent<UIGrid>().repositionNow = true;
						
						for(int i = 0; i < goGrid.transform.childCount; i++) 
						{
							goGrid.transform.GetChild(i).transform.localScale = new Vector3(1,1,1);
						}
						// Four rows or fewer fit in the panel, so dragging is turned off.
						if(rankList.Count<=4)
						{
							GameObject.Find("PanelRank").GetComponent<UIDraggablePanel>().enabled = false;
						}	
						else
						{
							GameObject.Find("PanelRank").GetComponent<UIDraggablePanel>().enabled = true ;
						}
						// Scrolls so the player's row shows. At index 6 the grid moves up by
						// (6-4)*75+26 = 176 units.
						if(myIndex>=4)
						{
							goGrid.transform.localPosition = new Vector3(goGrid.transform.localPosition.x,
							                                             goGrid.transform.localPosition.y + (myIndex-4)*75+26,0);
						}
					}
	           
				}
	
				
				private void onBack()
				{
					Application.LoadLevel("Sc0009");
				}
				
				/// <summary>
				/// Replacing rankList makes any reply still due for the previous tab fail the list
				/// check in getRank.
				/// </summary>
				private void onZhouRank()
				{
					
					for(int i = 0; i < goGrid.transform.childCount; i++) 
					{
						Destroy(goGrid.transform.GetChild(i).gameObject);
					}
					rankList = new ArrayList();
					getRank(1);
				}
				
				private void foutZhou()
				{
					
					for(int i = 0; i < goGrid.transform.childCount; i++) 
					{
						Destroy(goGrid.transform.GetChild(i).gameObject);
					}
					rankList = new ArrayList();
					getRank(5);
				}
				
				private void onYueRank()
				{
					for(int i = 0; i < goGrid.transform.childCount; i++) 
					{
						Destroy(goGrid.transform.GetChild(i).gameObject);
					}
					rankList = new ArrayList();
					getRank(2);
				}
				
				private void onJiRank()
				{
					for(int i = 0; i < goGrid.transform.childCount; i++) 
					{
						Destroy(goGrid.transform.GetChild(i).gameObject);
					}
					rankList = new ArrayList();
					getRank(3);
				}
				
				
				private void onYearRank()
				{
					for(int i = 0; i < goGrid.transform.childCount; i++) 
					{
						Destroy(goGrid.transform.GetChild(i).gameObject);
					}
					rankList = new ArrayList();
					getRank(4);
				}
				
				
				
				private void getRank(int rankType)
			    {
			    	try {
						pclient = PomeloClientUtils.getPclient();
						JsonObject json = new JsonObject();
					    json.Add("rankType",rankType);
					    json.Add("playerId",AppData.playerId);
						// Captured so the callback fills the list that belongs to this request,
						// not whichever list is current when the reply arrives.
						ArrayList list = rankList;
						pclient.request("area.matchHandler.getRank",json,(JsonObject data)=>{
							
							 
							string jsonStr = data.ToString();
							Debuger.Log(jsonStr);
							JsonData j = JsonMapper.ToObject(jsonStr);
							// A reply for a tab left since (its list replaced) is dropped.
							if ((int)j["code"] == Code.OK && list == rankList)
							{    
							 
								JsonData jsonArray =  j["rankArr"];
								// Entries are appended in reply order, and that order becomes the
								// rank number shown.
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
							   // Raised only after every entry is added, so Update builds from the
							   // whole list.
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
