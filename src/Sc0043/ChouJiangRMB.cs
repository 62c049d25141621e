/*
 * Runs the paid lucky-draw panel. OnLuckDraw or onQueding calls GetGoodsType, which sends a prize
 * request. The server callback only stores the result and sets flags. Update reads those flags
 * each frame: it shows an error dialog, or it scrolls the RMBcj strip upward until it stops at the
 * row for the won Type. Jiesuan then builds the prize message, re-enables the Zhen button and
 * lowers the shared draw count. The dialog itself and the Zhen button's BoxCollider are shared
 * with InitWindows and MenuButton through static fields.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using SimpleJson;
using System;
using Lantatix.Utils;
namespace Lantatix.Sc0043
{
    public class ChouJiangRMB : MonoBehaviour
    {
        /// <summary>
        /// Sent as "drawType" with every prize request. It is reset to 0 after a successful draw,
        /// and onQueding sets it to 2 before retrying. Because it is static, its value survives
        /// across instances of this component.
        /// </summary>
        public static  int drawType = 0 ;
		private Pomelo.DotNetClient.PomeloClient pclient;
        private UIButton zhen;
        /// <summary>
        /// isOK, isFaild and isNojb are set inside the network callback and consumed by Update, so
        /// the UI work happens in Update. isNojb also tells onQueding whether the next confirm
        /// retries the draw or only resets drawType.
        /// </summary>
        private bool isOK;
        private bool isFaild;
        private bool isNojb;
        /// <summary>
        /// Prize row returned by the server (0 to 6). It chooses where the scroll slows down and
        /// which indexType ends it.
        /// </summary>
        private int Type;
        private string info;
        private GameObject shi;
        private GameObject shi2;
        private GameObject fou;
        private ArrayList up;
        private int cureenIndex;
        private int index;
        private bool isbox;
        private GameObject rmbcj;
        /// <summary>
        /// Current y of the scrolling strip. Each draw restarts it at 20, and it only grows until
        /// the draw settles.
        /// </summary>
        private int positionY;
        private UIPanel pl3;
        /// <summary>
        /// Row the strip has most recently reached exactly: 1 at y 1195, rising by 65 per row up to
        /// 6 at y 1520 or beyond. It is -1 between draws, and once set it keeps its value until the
        /// next matching y is reached.
        /// </summary>
        private int indexType;
        #region UnityEvent method
        void Awake()
        {
            up = new ArrayList();
            rmbcj = GameObject.Find("RMBcj");
            shi2 = GameObject.Find("shi2");
            shi = GameObject.Find("shi");
            fou = GameObject.Find("fou");
            zhen = GameObject.Find("Zhen").GetComponent<UIButton>();
            pl3 = GameObject.Find("Panel3").GetComponent<UIPanel>();
            // Scales the clip rectangle by the ratio of the current screen to an 825x522
            // reference. For example, a 1650-pixel-wide screen gives wx 2 and a clip x of 356000.
            float wx = Screen.width / 825f;
            float hy = Screen.height / 522f;
            pl3.clipRange = new Vector4(178000 * wx, -11500 * hy, 150000 * wx, 73000 * hy);
           
        }
        // Use this for initialization
        void Start()
        {
			indexType = -1;
            positionY = 20;
            index = 1;
            cureenIndex = 0;
            isNojb = false;
            Type = 0;
            isFaild = false;
            isOK = false;
            info = string.Empty;
			isbox=false;
        }

        // Update is called once per frame
        void Update()
        {
            // Server code 300 or 500 lands here. The dialog shows the two-button set (shi/fou)
            // instead of the single button, so the player's answer goes to onQueding.
            if (isFaild)
            {
                //检查频率失败
                InitWindows.tipMsg.text = info;
                InitWindows.dialogWindow.SetActive(true);
                shi2.SetActive(false);
                shi.SetActive(true);
                fou.SetActive(true);

                isFaild = false;


            }
            if (isOK)
            {
				// isbox is set only by a successful response, so this block runs once per draw. It
				// locks the Zhen button and restarts the strip at y 20.
				if(isbox){
					zhen.GetComponent<BoxCollider>().enabled=false;
					positionY = 20;
					isbox=false;
				}
                // These range checks are separate ifs, not else-ifs, so one frame can move the
                // strip twice. For example, at y 735 this step gives 740, and the next check then
                // adds 4 to reach 744.
                if (positionY <= 735)
                {
                    rmbcj.transform.localPosition = new Vector3(140, positionY += 5);
				}
                if (735 < positionY && positionY <= 1065)
                {
                    rmbcj.transform.localPosition = new Vector3(140, positionY += 4);
                }
                // Only the band belonging to Type moves at 1 per frame; everything else moves at
                // 3. Trace for Type 1: 1064 → 1068, then 1069, and so on up to 1195, where
                // indexType becomes 1 and the draw settles. For Type 0, steps of 3 from 1068 reach
                // 1521, which falls into the ">= 1520" case.
                if (1065 < positionY && positionY <= 1520)
                {
                    if(1065 < positionY &&positionY <= 1195 && Type == 1)
                    {
                        rmbcj.transform.localPosition = new Vector3(140, positionY += 1);
                    }
                    else if (1130 < positionY && positionY <= 1260 && Type == 2)
                    {
                        rmbcj.transform.localPosition = new Vector3(140, positionY += 1);
                    }
                    else if (1195 < positionY && positionY <= 1325 && Type == 3)
                    {
                        rmbcj.transform.localPosition = new Vector3(140, positionY += 1);
                    }
                    else if (1260 < positionY && positionY <= 1390 && Type == 4)
                    {
                        rmbcj.transform.localPosition = new Vector3(140, positionY += 1);
                    }
                    else if (1325 < positionY && positionY <= 1455 && Type == 5)
                    {
                        rmbcj.transform.localPosition = new Vector3(140, positionY += 1);
                    }
                    else if (1390 < positionY && positionY <= 1520 && Type == 6)
                    {
                        rmbcj.transform.localPosition = new Vector3(140, positionY += 1);
                    }
                    else
                    {
                        rmbcj.transform.localPosition = new Vector3(140, positionY += 3);
                    }
                  
                }
				// Only exact y values mark a row, so a Type's slow band must land on its marker.
				// The 1-per-frame step inside that band guarantees this.
				if (positionY >= 1520){
						indexType=6;//6
                } else if (positionY == 1455)
                {
                    indexType = 5;//5
                }
				else if(positionY == 1390)
                {
                    indexType = 4;//4
                }
				else if(positionY == 1325)
				{
                    indexType = 3;//3
                }
				else if(positionY == 1260)
				{
                    indexType =2; //2
                }
				else if(positionY == 1195)
				{
				   indexType = 1; //1
                }

				// Type 0 has no row of its own. It settles at the end of the strip, once indexType
				// reaches 6.
				if (Type ==indexType)
                {
                    Debuger.Log(indexType+"ggggggggg"+Type);
					Jiesuan();
                    isOK = false;
				}else if ( Type==0 &&indexType == 6)
                {
                    Debuger.Log(indexType + "ggggggggg" + Type);
                    Jiesuan();
                    isOK = false;

                }
            }
        }
		/// <summary>
		/// Builds the win message from Type and replaces the info text the server sent. Types 0, 6
		/// and any value not listed all fall to the default prize text.
		/// </summary>
		private void Jiesuan(){
			info = "恭喜您获得";
                switch (Type)
                {
                   
                    case 1:
                        info += "500元大礼包";
                        break;
                    case 2:
                        info += "300元大礼包";
                        break;
                    case 3:
                        info += "100元大礼包";
                        break;
                    case 4:
                        info += "50元商家代金劵";
                        break;
                    case 5:
                        info += "2000豆";
                        break;
                    default:
                        info += "500豆";
                        break;
                }

                // Re-enables the Zhen button that the start of the animation disabled, then shows
                // the single-button dialog.
                isbox = false;
                zhen.GetComponent<BoxCollider>().enabled = true;
                InitWindows.dialogWindow.SetActive(true);
                shi2.SetActive(true);
                shi.SetActive(false);
                fou.SetActive(false);
                InitWindows.tipMsg.text = info;
                // The count never goes below zero. The refreshed label shows the value after this
                // draw.
                if (MenuButton.hd.drawCount > 0)
                {
                    MenuButton.hd.drawCount--;
                }
                indexType = -1;
                InitWindows.cishu.text = "[191970]今日剩余免费抽奖次数：[-]" + MenuButton.hd.drawCount;
				
		}

        /// <summary>
        /// Both sprite names must parse as integers, or int.Parse throws. The current sprite's
        /// number goes down by one and the other's goes up by one, for example "3" → "2" and "4" →
        /// "5".
        /// </summary>
        private void UpdateChouj(UISprite current, UISprite thisSprite)
        {
            int currentIndex = int.Parse(current.spriteName) - 1;
            current.spriteName = currentIndex.ToString() + string.Empty;
            thisSprite.spriteName = (int.Parse(thisSprite.spriteName) + 1).ToString() +string.Empty;
          
        }
    
        #endregion;

        #region public methodE
        void OnLuckDraw()
        {
          
            // An account whose username equals PomeloClientUtils.macUrl gets a prompt to register,
            // and no request is sent.
            if (AppData.username.Equals(PomeloClientUtils.macUrl))
            {

                InitWindows.dialogWindow.SetActive(true);
                shi2.SetActive(true);
                shi.SetActive(false);
                fou.SetActive(false);
                InitWindows.tipMsg.text = "请先注册帐号";

                return;
            }
            if (InitWindows.dialogWindow.activeSelf)
            {
                InitWindows.dialogWindow.SetActive(false);
            }
            GetGoodsType();
        }
        void onInfo()
        {
            InitWindows.dialogWindow.SetActive(false);
            zhen.GetComponent<BoxCollider>().enabled = true;
            isNojb = false;

        }
        /// <summary>
        /// Confirm handler for the two-button dialog. After code 300 (isNojb false), it retries the
        /// draw with drawType 2. After code 500, it only clears the flag and resets drawType to 0.
        /// </summary>
        void onQueding()
        {
            if (InitWindows.dialogWindow.activeSelf)
            {
                InitWindows.dialogWindow.SetActive(false);
            }
            zhen.GetComponent<BoxCollider>().enabled = true;
            if (!isNojb)
            {
                drawType = 2;
                GetGoodsType();
            }
            else
            {
                drawType = 0;
                isNojb = false;
            }
        }
        #endregion
        #region private method
        /// <summary>
        /// Requests a prize for AppData.playerId with the current drawType. Response codes other
        /// than OK, 300 and 500 leave every flag unchanged, so nothing appears on screen.
        /// </summary>
        private void GetGoodsType()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject sendMessage = new JsonObject();
                sendMessage.Add("drawType", drawType);
                sendMessage.Add("playerId", AppData.playerId);
                pclient.request("area.custHandler.newGetPrize", sendMessage, (data) =>
                {
                    string json = data.ToString();
                    Debuger.Log(json);
                    JsonData obj = JsonMapper.ToObject(json);
                    if ((int)obj["code"] == Code.OK)
                    {//领取奖励成功
                       
                        // Storing Type and raising isbox and isOK starts the scroll on the next
                        // Update. The info text stored here is later replaced by Jiesuan.
                        Type = (int)obj["type"];
                        isbox = true;
                        isOK = true;

                        info = (string)obj["info"];
                        drawType = 0;
                    }
                    else if ((int)obj["code"] == 300)
                    {//检查频率不成功
                        info = (string)obj["info"];
                        isFaild = true;
                    }
                    else if ((int)obj["code"] == 500)
                    {//奖品已领完
                        // Code 500 raises both flags, so the error dialog appears and the later
                        // confirm does not retry.
                        isNojb = true;
                        info = (string)obj["info"];
                        isFaild = true;

                    }
                });
            }
            catch (Exception e)
            {

            }
        }

    }
    #endregion
}
