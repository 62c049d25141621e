/*
 * Shows the match rewards from the same cached texts and endpoint as the rules screen. If either
 * cached text is empty, it fetches both, and Update caches them and shows the reward. Dragging is
 * turned on only for long text. Escape or back load Sc0009.
 */
using UnityEngine;
using Lantatix.Utils;
using Pomelo.DotNetClient;
using SimpleJson;
using LitJson;
using System;

namespace Lantatix.Sc0094
{
	public class Sc0094 : MonoBehaviour 
	{	
		
			private UIPanel Panel_text;
		
			private PomeloClient pclient;
			private string matchRule;
			private string matchReward;
			private bool isMatch;
			void Start () 
			{
				Panel_text = GameObject.Find("Panel_text").GetComponent<UIPanel>();
				// All-integer arithmetic, so results truncate. At 720 px tall the offset is
				// -20000*720/438, which gives -32876.
				Panel_text.clipRange = new Vector4(0f, 
				                                   -20000*Screen.height/438, 
				                                   1000000*Screen.width/800, 
				                                   250000*Screen.height/438);

				// The reward is shown from cache only when both texts are set, since one reply
				// supplies both.
				if(AppData.matchRule == string.Empty || AppData.matchReward == string.Empty)
				{
					getReward();
				}
				else
				{
					GameObject.Find("Text/Label").GetComponent<UILabel>().text = AppData.matchReward;
					// Text under 300 characters is treated as fitting the panel, so dragging is
					// turned off.
					if(GameObject.Find("Text/Label").GetComponent<UILabel>().text.Length < 300)
					{
						GameObject.Find("Panel_text").GetComponent<UIDraggablePanel>().enabled = false;
					}
					else
					{
						GameObject.Find("Panel_text").GetComponent<UIDraggablePanel>().enabled = true;
					}
				}
			}
	
			
			void Update () 
			{
				if (Input.GetKeyDown (KeyCode.Escape))
				{
					Application.LoadLevel ("Sc0009");
				}
				
				// Caches both texts from the reply, then shows the reward and sets dragging as at
				// start.
				if(isMatch)
				{
					isMatch = false;
					AppData.matchRule = matchRule;
					AppData.matchReward = matchReward;
					GameObject.Find("Text/Label").GetComponent<UILabel>().text = AppData.matchReward;
					if(GameObject.Find("Text/Label").GetComponent<UILabel>().text.Length < 300)
					{
						GameObject.Find("Panel_text").GetComponent<UIDraggablePanel>().enabled = false;
					}
					else
					{
						GameObject.Find("Panel_text").GetComponent<UIDraggablePanel>().enabled = true;
					}
				}
			}
			
			private void onBack()
			{
				Application.LoadLevel("Sc0009");
			}
			
			
		private void getReward()
			    {
			    	try 
				{
						pclient = PomeloClientUtils.getPclient();
						JsonObject json = new JsonObject();
						pclient.request("area.matchHandler.getMatchRule",json,(JsonObject data)=>{
							
							string jsonStr = data.ToString();
							JsonData j = JsonMapper.ToObject(jsonStr);
							Debuger.Log("jsonStr: " + jsonStr);
							if ((int)j["code"] == Code.OK)
							{
								matchRule = (string)j["matchRule"];
								matchReward = (string)j["matchReward"];
								isMatch = true;
							}
					});
				}
				catch (Exception) 
				{
						return;
				}
					
				}

	}
}
