/*
 * Shows the match rules. If AppData already holds both the rule and reward texts, the rule is
 * shown at once. Otherwise one request fetches both, the callback stores them in fields and raises
 * isMatch, and Update copies them into AppData and fills the label. Escape or back load Sc0009.
 */
using UnityEngine;
using Lantatix.Utils;
using Pomelo.DotNetClient;
using SimpleJson;
using LitJson;
using System;

namespace Lantatix.Sc0093
{
	public class Sc0093 : MonoBehaviour 
	{	
		
			private GameObject movePanel;
		
			private PomeloClient pclient;
			private string matchRule;
			private string matchReward;
			private bool isMatch;
			
		
			void Start () 
			{
				
				movePanel = GameObject.Find("Panel_lable");
				movePanel.transform.localPosition = new Vector3(0f,0f,0f);
				// The clip area follows the screen height: at 898 px tall the vertical offset is
				// -24000*898/449 = -48000.
				movePanel.GetComponent<UIPanel>().clipRange = new Vector4(0f,
				                                                          -24000*Screen.height/449f,
				                                                          1000000 *Screen.width/800f,
				                                                          261000*Screen.height/449.99f);
				
				GameObject.Find("Rule").transform.localPosition= new Vector3(1356.646f,-240057*Screen.height/449f,0);
				
				// The rule is shown from cache only when both texts are present, because one fetch
				// fills both.
				if(AppData.matchRule == string.Empty || AppData.matchReward == string.Empty)
				{
					getRult();
				}
				else
				{
					GameObject.Find("rule_Label").GetComponent<UILabel>().text = AppData.matchRule;
				}
			}
	
			
			void Update () 
			{
				
				
				if (Input.GetKeyDown (KeyCode.Escape))
				{
					Application.LoadLevel ("Sc0009");
				}
				
				// The label is filled in Update from the fields the callback set, and both texts
				// are cached so the next visit skips the request.
				if(isMatch)
				{
					isMatch = false;
					AppData.matchRule = matchRule;
					AppData.matchReward = matchReward;
					GameObject.Find("rule_Label").GetComponent<UILabel>().text = AppData.matchRule;
				}
			}
	
			 private void onBack()
				{
					Application.LoadLevel("Sc0009");
				}
			
			
		private void getRult()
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
