/*
 * Drives a recharge screen that starts an Alipay payment and can hand a purchase to a named
 * fiduciary through the Pomelo server. Awake loads the item for the static type and sets the
 * entrust button's look by scene. Button handlers build requests, and the server callbacks store a
 * message and raise isSendSucceed, isSendFail or isUpdate. Update checks these flags each frame,
 * shows the info window with the result, and clears the flags, so the callbacks themselves touch
 * no UI object. tradeNo and callbackUrl are static and must be filled before paying or entrusting.
 */
using System;
using UnityEngine;
using Pomelo.DotNetClient;
using Lantatix.Utils;
using Lantatix.Model;
using SimpleJson;
using LitJson;
using Lantatix.Tooltip;

namespace Lantatix.Sc0361
{
	public class Recharge : MonoBehaviour {
		
		private PomeloClient pclient;
		
		/// <summary>
		/// Holds addDouNum from the recharge reply and is shown in the success text; doudou holds
		/// douNum from the same reply.
		/// </summary>
		private int jinbi;
		private int doudou;
		
		private bool isUpdate = false;
		private string message = string.Empty;
	
		/// <summary>
		/// Read by createOrderInfo and by both server requests; an empty tradeNo yields an empty
		/// order, so no payment starts.
		/// </summary>
		public static string callbackUrl = string.Empty;
		public static string tradeNo = string.Empty;

		//------------委托信息--------------
		private GameObject panelOut;
		private UIInput weituoInput;
		
		private bool isSendSucceed = false;
		private bool isSendFail = false;
		
		//------------提示信息---------------
		private GameObject infoWindow;
		private UILabel infoLable;
				
		/// <summary>
		/// One-based item choice: Awake loads item type-1, so type 1 loads index 0.
		/// </summary>
		public static int type = 1;
		private Items info = new Items();
		private string orderInfo = string.Empty;

		void Awake()
		{
			info = InitDataUtil.getItemsInfo(type-1);

			// In Sc0008 the button shows "entrustDrg", and onEntrust never opens the panel there.
			if(AppData.sceneName == "Sc0008")
			{
				GameObject.Find("Button_entrust/Background").GetComponent<UISprite>().spriteName = "entrustDrg";
			}
			else
			{
				GameObject.Find("Button_entrust/Background").GetComponent<UISprite>().spriteName = "entrust";
			}
		}
		
		void Start () {
			// Objects are looked up before being hidden because GameObject.Find cannot locate
			// inactive objects.
			panelOut = GameObject.Find("OutWindow");
			weituoInput = GameObject.Find("input_weituo").GetComponent<UIInput>();
			panelOut.SetActive(false);

			infoWindow = GameObject.Find("InfoWindow");
			infoLable = GameObject.Find("InfoWindow/Label").GetComponent<UILabel>();
			infoWindow.SetActive(false);
		}
		
		void Update () {
			
			// Escape, like onBack, returns to the scene stored in AppData.sceneName.
			if(Input.GetKeyDown(KeyCode.Escape))
			{	
				Application.LoadLevel(AppData.sceneName);
			}
			
			if(isSendSucceed)
			{
				isSendSucceed = false;
				infoWindow.SetActive(true);
				infoLable.text = message;
				weituoInput.text = string.Empty;
				// Switching the sprite to "entrustDrg" stops onEntrust from opening the panel
				// again after a successful entrust.
				GameObject.Find("Button_entrust/Background").GetComponent<UISprite>().spriteName = "entrustDrg";
				panelOut.SetActive(false);
			}
			
			if(isSendFail)
			{
				isSendFail = false;
				infoWindow.SetActive(true);
				infoLable.text = message;
			}
			
			// Set only by an OK reply to getRecgInfo, after jinbi has been filled.
			if(isUpdate)
			{
				isUpdate = false;
				infoWindow.SetActive(true);
				infoLable.text = "充值成功，获得" + jinbi + "豆豆";
			}
		}
		
		private void onBack() {
			
			Application.LoadLevel(AppData.sceneName);
		}
		
		private void onCloseInfo() {
			
			infoWindow.SetActive(false);
		}

		private void onPay() {
			
			BuyJinBi();
		}
		
		private void onEntrust(GameObject obj) {
			
			if(AppData.sceneName != "Sc0008")
			{
				// The panel opens only outside Sc0008 and only while the child sprite is still
				// "entrust".
				if(obj.GetComponentInChildren<UISprite>().spriteName == "entrust")
				{
					panelOut.SetActive(true);
				}
			}
		}
		
		private void onNO() {
			panelOut.SetActive(false);
		}
		
		private void sureEntrust() {
			
			// Trim rejects input that holds only spaces, and no request is sent for it.
			if(weituoInput.text.Trim() == string.Empty)
			{
				infoWindow.SetActive(true);
				infoLable.text = "受托人帐号不能为空！";
				return;
			}
			
			sentMessage();
		}
		
		private void onRiches() {
		}
		
		private void onTelp() {
		}
		
		private void onUnion() {
		}
		
		private void onWei() {
		}
		
		private void sentMessage()
		{
			try {
				pclient = PomeloClientUtils.getPclient();
				
				JsonObject msg = new JsonObject();
				msg.Add("tradeNo", tradeNo);
				msg.Add("fiduciary", weituoInput.text);
				msg.Add("money", info.price);
				msg.Add("playerId", AppData.playerId);
			
				// The reply's "info" text becomes the window message on success and on failure;
				// only code Code.OK counts as success.
				pclient.request("area.payHandler.addEntrust", msg, (JsonObject data) => {
				
					string jsonStr = data.ToString();
					Debuger.Log(jsonStr);
					JsonData dataObj = JsonMapper.ToObject(jsonStr);
					
					message = (string)dataObj["info"];
				
					if ((int)dataObj["code"] == Code.OK)
					{
						isSendSucceed = true;
					}
					else
					{
						isSendFail = true;
					}
				});
			} catch (Exception e) {
			}
		}
		
		//调用支付
		private void BuyJinBi()
		{	
			// The order string uses the static tradeNo and callbackUrl, with the price, subject
			// and body of the item loaded in Awake.
			orderInfo = createOrderInfo(tradeNo, callbackUrl);
			
			Debuger.Log("=======Start=======" + orderInfo);
			
			if(orderInfo != string.Empty)
			{
				StringUtil.BuyByAlipay(orderInfo);
			}
			else
			{
				Debuger.Log("订单信息有误");
			}
		}
		
		//生成订单信息
		private string createOrderInfo(string tradeNo, string callbackUrl)
		{
			// Stays empty when tradeNo is empty; BuyJinBi then logs an error and skips the Alipay
			// call.
			string orderInfo = string.Empty;
			
			// Each field is quoted and joined with "&", as
			// partner="…"&seller="…"&…&notify_url="…".
			if(tradeNo != string.Empty)
			{
				//合作者身份ID  
				orderInfo = "partner=" + "\"" + "YOUR_ALIPAY_PARTNER_ID" + "\"";
				orderInfo += "&";
				//卖家支付宝账号 
				orderInfo += "seller=" + "\"" + "YOUR_ALIPAY_SELLER_ID" + "\"";
				orderInfo += "&";
				//商户网站唯一订单号  
				orderInfo += "out_trade_no=" + "\"" + tradeNo + "\"";
				orderInfo += "&";
				//商品名称  
				orderInfo += "subject=" + "\"" + info.subject + "\"";
				orderInfo += "&";
				//商品详情  
				orderInfo += "body=" + "\"" + info.body + "\"";
				orderInfo += "&";
				//商品金额  
				orderInfo += "total_fee=" + "\"" + info.price + "\"";
				orderInfo += "&";
				//服务器异步通知页面路径
				orderInfo += "notify_url=" + "\"" + callbackUrl + "\"";
			}
			
			return orderInfo;
		}
		
		/// 充值成功后，更新用户金币信息～～
		private void updateJinBi(string flag) {
			
			try{
				// Any flag other than exactly "yes" only logs; with "yes" the server is asked for
				// this tradeNo's recharge record.
				if(flag == "yes")
				{
					Debuger.Log("充值成功...");
					
					pclient = PomeloClientUtils.getPclient();
		
					JsonObject msg = new JsonObject();
					msg.Add("outTradeNo", tradeNo);
					msg.Add("playerId", AppData.playerId);
					
					pclient.request("area.payHandler.getRecgInfo", msg, (JsonObject data) => {
						
						string jsonStr = data.ToString();
						JsonData dataObj = JsonMapper.ToObject(jsonStr);
						Debuger.Log("jsonStr: " + jsonStr);
						
						// A reply that is not OK sets nothing, so no window appears.
						if ((int)dataObj["code"] == Code.OK) {
							
							jinbi = (int)dataObj["addDouNum"];
							doudou = (int)dataObj["douNum"];
							
							isUpdate = true;
							
						}
					});
				}
				else
				{
					Debuger.Log("充值失败...");
				}
			} catch (Exception e) {
			}
		}
	}
}
