/*
 * Runs a prize wheel in three server-driven stages: ask whether the player may draw, ask which
 * prize was won, then spin the plate to that prize and show the result. The request callbacks only
 * set fields (isCanLk, isLuckSc, isFaild, isTodayEnd, info, lkType). Update reads those flags
 * every frame and does all the UI work, so each stage starts on the frame after its reply. The
 * spin is a countdown in rateNum: each step turns the plate and picks the next delay, and reaching
 * zero starts a 60-frame pause before the prize dialog.
 */
using UnityEngine;
using Lantatix.Utils;
using Pomelo.DotNetClient;
using SimpleJson;
using System;
using LitJson;

namespace Lantatix.Sc0043
{		
	public class PlateRevolve : MonoBehaviour
	{
		private PomeloClient pclient;
		private UISprite pan;
		private GameObject dialogWindow;
		private UISprite goods;
		/// <summary>
		/// Static, so its value outlives any one instance. It is sent with both requests and goes
		/// back to 0 after a spin that started with 1, and after each result dialog.
		/// </summary>
		public static int drawType = 0;
		private UIButton zhen;
		private bool isCanLk;
		private bool isRate;
		
		private bool isLuckSc ;
		private bool isTodayEnd;

		private int lkType;
		 
		
		private bool isEnd;
		private bool isFaild;
		private bool isRequest;

		/// <summary>
		/// Steps left in the spin. OnLuckDraw resets it to 48, and typeArray raises it before the
		/// spin starts.
		/// </summary>
		private int rateNum = 48;
		/// <summary>
		/// Seconds until the next step. It falls every frame, even while idle, so the first step of
		/// a spin usually fires at once.
		/// </summary>
		private float mRateTime = 0.2f;   
		 private string info;
		
		private GameObject shi;
		private GameObject shi2;
		private GameObject fou;

		private int stopFrame;
		
		/// <summary>
		/// Extra steps per prize type, indexed by lkType-1. For type 2 the spin takes 48+4 = 52
		/// steps of about 60°, roughly 3120°: eight full turns plus 240°.
		/// </summary>
		private int[] typeArray = new int[6]{0, 4, 3, 2, 5, 1};
		
		private void Awake() 
		{
			shi2 = GameObject.Find("shi2");
			shi = GameObject.Find("shi");
			fou = GameObject.Find("fou");
		}


		 
		private void Start() 
		{
			pan = GameObject.Find("Pan").GetComponent<UISprite>();
			zhen = GameObject.Find("Zhen").GetComponent<UIButton>();
		}

		 
		private void Update() 
		{
			mRateTime -= Time.deltaTime;
			if (isRequest && isRate)
			{
				// Set when a prize arrives, so every spin starts from angle 0 and the same step
				// count always lands on the same sector.
				if (ischou)
				{
					pan.transform.eulerAngles = new Vector3(0, 0, 0);
					ischou = false;
				}
				// Stops taps on the pointer button while the plate turns.
				zhen.GetComponent<BoxCollider>().enabled = false; 
				if (mRateTime < 0)
				{
					
					// Each step also adds this object's quaternion components, each within -1..1,
					// so a turn is close to, not exactly, the listed angle.
					if (lkType == 4 && rateNum==1)
					{
						pan.transform.Rotate(transform.rotation.x, transform.rotation.y, transform.rotation.z-65f);
					}
					else if (lkType == 6 && rateNum==1)
					{
						pan.transform.Rotate(transform.rotation.x, transform.rotation.y, transform.rotation.z-80f);
					}
					else
					{
						pan.transform.Rotate(transform.rotation.x, transform.rotation.y, transform.rotation.z-60f);
					}
				    // The delay is chosen from the count before it drops, so the slowest steps are
				    // those taken at rateNum 4 down to 1.
				    setRateSpeed(rateNum);
					rateNum--;
					if (rateNum == 0)
					{
						isCanLk = false;
						isRate = false;
						isEnd = true;
						stopFrame = Time.frameCount;
					}
				}
			}
			// Clearing the flag here means only one prize request goes out per permission.
			if (isCanLk)
			{	
				GetGoodsType();
				isCanLk = false;
			}
			if (isLuckSc)
			{
				// This must happen before isRate is set, so the spin length already includes the
				// prize offset. lkType must be 1..6 to index typeArray.
				rateNum += typeArray[lkType-1];
				isRate = true;
				Debuger.Log(lkType);
				if (drawType == 1)
				{
					drawType = 0;
				}
				isLuckSc = false;
			}
			
			// About 60 frames after the last step, the prize message is built and shown.
			if (isEnd && Time.frameCount > stopFrame + 60)
			{
				isEnd = false;
				info = "恭喜您获得";
			 
				 switch (lkType)
				 {
					 case 1: info += "500元大礼包"; break;
					 case 2: info += "300元大礼包"; break;
					 case 3: info += "100元大礼包"; break;
					 case 4: info += "50元大礼包"; break;
					 case 5: info += "2000豆"; break;
					 case 6: info += "500豆"; break;
				 }
				 zhen.GetComponent<BoxCollider>().enabled = true; 
				 InitWindows.dialogWindow.SetActive(true);
				shi2.SetActive(true);
				 shi.SetActive(false);
				 fou.SetActive(false);
				 InitWindows.tipMsg.text = info;
				 drawType = 0;
				
				 
				 // The local free-draw count drops only while it is above zero, so it never goes
				 // negative.
				 if (MenuButton.hd.drawCount > 0)
				{ 
					MenuButton.hd.drawCount --;
				}
				InitWindows.cishu.text = "[191970]今日剩余免费抽奖次数：[-]" + MenuButton.hd.drawCount;
			}
			
			// A refused request shows the server's info with the shi and fou buttons instead of
			// shi2.
			if (isFaild)
			{
				 
				 InitWindows.tipMsg.text = info;
				 InitWindows.dialogWindow.SetActive(true);
				 shi2.SetActive(false);
				 shi.SetActive(true);
				 fou.SetActive(true);
				 isFaild = false;
			}
	
	
			// Server code 300 gets the same dialog, but the pointer button stays disabled.
			if (isTodayEnd)
			{
				zhen.GetComponent<BoxCollider>().enabled = false; 
				InitWindows.dialogWindow.SetActive(true);
				shi2.SetActive(false);
				 shi.SetActive(true);
				 fou.SetActive(true);
				InitWindows.tipMsg.text = info;
				isTodayEnd = false;
			}
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				Application.LoadLevel("Sc0003");
			}
		}
		
		bool ischou = false;
		
		/// <summary>
		/// Picks the delay from the steps left. A 52-step spin gets 28 steps at 0.05 s, 10 at 0.1
		/// s, 10 at 0.2 s and 4 at 0.5 s, so the plate eases to a stop.
		/// </summary>
		private void setRateSpeed(int rateNum) 
		{
			//25次及以上，每0.05秒滚动一次
			if (rateNum >= 25) 
			{
				mRateTime = 0.05f;
			} 
			//15到24次，每0.1秒滚动一次
			else if (rateNum >= 15) 
			{
				mRateTime = 0.1f;
			} 
			//5到14次，每0.2秒滚动一次
			else if (rateNum >= 5) 
			{
				mRateTime = 0.2f;
			} 
			else 
			{
				mRateTime = 0.5f;
			}
		}

		private void ResetPan(int lkType) 
		{
			
		}

		 
		/// <summary>
		/// Clearing isEnd cancels any result dialog still pending from an earlier spin before the
		/// new permission request.
		/// </summary>
		private void OnLuckDraw() 
		{
			rateNum = 48;
			lkType = 0;
			InitWindows.dialogWindow.SetActive(false);
			isEnd = false;
			isLuckDraw();
		    
			
		}

		private void OnBackHome()
		{
			 
			Application.LoadLevel(AppData.sceneName);
			 
		}
		
		 
		void onInfo()
		{
			InitWindows.dialogWindow.SetActive(false);
			
			zhen.GetComponent<BoxCollider>().enabled = true; 
		}
		
		/// <summary>
		/// Draws again from the dialog, with drawType 2.
		/// </summary>
		void onQueding()
		{
			drawType = 2;
			zhen.GetComponent<BoxCollider>().enabled = true; 
			OnLuckDraw();
		}
		
	 
		 //看能否抽奖
		private void isLuckDraw()
	    {
	    	try {
				pclient = PomeloClientUtils.getPclient();
				JsonObject json = new JsonObject();
				json.Add("drawType",drawType);
			    json.Add("playerId",AppData.playerId);
				// OK sets isCanLk, code 300 sets isTodayEnd and anything else sets isFaild. Each
				// outcome stores the server's info for the dialog. An exception is swallowed, so
				// no flag is set.
				pclient.request("area.custHandler.newCanPrize", json,(JsonObject data)=>{
					 
					        string jsonStr = data.ToString();
					        Debuger.Log(jsonStr);
					        JsonData j = JsonMapper.ToObject(jsonStr);
					        if ((int)j["code"] == Code.OK)
					        {
					        	isCanLk = true;
					 		   info = (string)j["info"];
					 		  
				 			}
				 			else if ((int)j["code"]==300)
				 			{
				 				info = (string)j["info"];
				 				isTodayEnd = true;
				 				
				 			}
				 			else
					        {
					        	info = (string)j["info"];
							    isFaild = true;
				 			}
				 			Debuger.Log("aaaa  isCanLk:" + isCanLk);
					    	return;
					 
				});
			}
			catch (Exception) 
			{
				return;
			}
			
		}
		
		//得到抽奖类型结果
		private void GetGoodsType()
	    {
	    	try {
				pclient = PomeloClientUtils.getPclient();
				JsonObject json = new JsonObject();
				json.Add("drawType",drawType);
			    json.Add("playerId",AppData.playerId);
				 
				pclient.request("area.custHandler.newGetPrize", json,(JsonObject data)=>{
					string jsonStr = data.ToString();
					Debuger.Log(jsonStr);
					JsonData j = JsonMapper.ToObject(jsonStr);
					// The three flags are raised together, so the next Update adds the offset,
					// resets the angle and begins stepping.
					if ((int)j["code"] == Code.OK)
					{
						lkType = (int)j["type"];
						isLuckSc = true;
						isRequest = true;
						ischou = true;
						info = (string)j["info"];
					}
					else
					{
						info = (string)j["info"];
						isFaild = true;
						
					}
					return;
				});
			}
			catch (Exception) 
			{
				return;
			}
		}
	}
}
