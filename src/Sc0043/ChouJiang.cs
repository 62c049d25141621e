/*
 * Runs a prize draw. A request sends drawType to the server, and on success six sprites under
 * CjContent are animated as a highlight that steps round a ring until it stops at the returned
 * prize type. The response callback only sets fields and flags. Update consumes them: on failure
 * it shows the shared InitWindows dialog, and on success it steps the animation every tenth frame.
 * Jiesuan ends the run, re-enables the Zhen button's collider, shows the prize text and lowers
 * MenuButton.hd.drawCount. onQueding sends the draw again with drawType 2 unless the last failure
 * was Code.FAIL.
 */
using UnityEngine;
using System.Collections;
using SimpleJson;
using LitJson;
using Lantatix.Utils;
using Pomelo.DotNetClient;
namespace Lantatix.Sc0043
{
	public class ChouJiang : MonoBehaviour
	{
		private PomeloClient pclient;

		private UIButton zhen;
		private bool isOK=false;// 抽奖成功    
		private bool isFaild = false;//网络失败提示
		private bool isNojb = false;
        public  static int drawType = 0;//0为积分 1为红钻免费 2为绿钻免费
        private int Type = 0;//抽中的类型 
        private string info=string.Empty;//提示信息
        private GameObject shi;
        private GameObject shi2;
        private GameObject fou;

		void Awake()
		{
            // Takes the first six UISprite components under CjContent, in GetComponentsInChildren
            // order, as the ring slots. Fewer than six makes the indexing throw.
            up = new ArrayList();
            shi2 = GameObject.Find("shi2");
            shi = GameObject.Find("shi");
            fou = GameObject.Find("fou");

            zhen = GameObject.Find("Zhen").GetComponent<UIButton>();
            for (int i = 0; i < 6; i++)
            {
                up.Add(GameObject.Find("CjContent").GetComponentsInChildren<UISprite>()[i]);
                Debug.Log(((UISprite)up[i]).spriteName+"jjjjjjjjjjjjjjj");
            }
		}

		void Start()
		{
            // Resets the animation so a run starts at slot 0 with index one slot ahead.
            count = 0;
            index = 1;
            cureenIndex = 0;
            isNojb = false;
            Type = 0;
			isFaild = false;
			isOK = false;
            info = string.Empty;
            isbox = false;
		}

		void Update ()
		{
			if(isFaild)
			{
				InitWindows.tipMsg.text = info;
                InitWindows.dialogWindow.SetActive(true);
                shi2.SetActive(false);
                shi.SetActive(true);
                fou.SetActive(true);
				isFaild = false;
			}

            if (isOK)
            {
                if (isbox)
                {
                    zhen.GetComponent<BoxCollider>().enabled = false;
                    isbox = false;
                }
                if (cureenIndex == 0)
                {
                    ((UISprite)up[cureenIndex]).spriteName = "4";
                }
                // One step every tenth frame: the highlight moves from up[cureenIndex] to
                // up[index], and both counters advance.
                if (Time.frameCount % 10 == 0)
                {
                  
                    UpdateChouj((UISprite)up[cureenIndex], (UISprite)up[index]);
                    
                    cureenIndex++;
                    index++;
                }
                // cureenIndex wraps from 6 to 0 and counts a lap. index wraps separately below,
                // after the stop test, so it stays one slot ahead of cureenIndex modulo 6.
                if (cureenIndex == 6)
                {
                    cureenIndex = 0;
                    count++;
                }
                // Stops once three laps are done and index equals Type; the highlight then sits on
                // up[Type-1], or on up[5] for Type 0. Example: the step from cureenIndex 5 to 6
                // makes count 3 with index 1, so Type 1 stops at once and Type 3 stops two steps
                // later.
                if (count ==3 && index == Type)
                {
                    Debug.Log(index+"ggggggggg"+Type);
                    Jiesuan();
                    isOK = false;
                }
                if (index == 6)
                {
                    index = 0;
                }
            }
		}

        /// <summary>
        /// Builds the prize text from Type, where any value outside 1 to 5 takes the default. It
        /// re-enables the Zhen collider, lowers drawCount without going below zero, and then
        /// refreshes the cishu label.
        /// </summary>
        private void Jiesuan()
        {
            info = "恭喜您获得";
            switch (Type)
            {
                case 1: info += "500元大礼包"; break;
                case 2: info += "300元大礼包"; break;
                case 3: info += "100元大礼包"; break;
                case 4: info += "50元大礼包"; break;
                case 5: info += "2000豆"; break;
                default: info += "500豆"; break;

            }
            isbox = false;
            zhen.GetComponent<BoxCollider>().enabled = true;
            InitWindows.dialogWindow.SetActive(true);
            shi2.SetActive(true);
            shi.SetActive(false);
            fou.SetActive(false);
            InitWindows.tipMsg.text = info;
            if (MenuButton.hd.drawCount > 0)
            {
                MenuButton.hd.drawCount--;
            }
			InitWindows.cishu.text = "[191970]今日剩余免费抽奖次数："+"[-]" +MenuButton.hd.drawCount;
        }

        /// <summary>
        /// Sprite names must parse as integers. The old slot's number drops by one and the new
        /// slot's rises by one, which swaps their images.
        /// </summary>
        private void UpdateChouj(UISprite current,UISprite thisSprite)
        {
            int imageNum = int.Parse(current.spriteName)-1;
            current.spriteName = imageNum + string.Empty;
            thisSprite.spriteName = (int.Parse(thisSprite.spriteName) + 1) + string.Empty;
        }

        /// <summary>
        /// Closes any open dialog and resets the lap count before asking for a draw.
        /// </summary>
        private void OnLuckDraw()
        {
            if (InitWindows.dialogWindow.activeSelf)
            {
                InitWindows.dialogWindow.SetActive(false);
            }
            count = 0;
            GetGoodsType();
        }

        /// <summary>
        /// 提示窗口
        /// </summary>
        private void onInfo()
        {
            InitWindows.dialogWindow.SetActive(false);
            zhen.GetComponent<BoxCollider>().enabled = true;
            isNojb = false;
        }
        /// <summary>
        /// 提示窗口确定
        /// </summary>
        private void onQueding()
        {

            // If the last failure was not Code.FAIL, confirming retries with drawType 2. After a
            // Code.FAIL it only resets drawType to 0 and clears isNojb.
            if (InitWindows.dialogWindow.activeSelf)
            {
                InitWindows.dialogWindow.SetActive(false);

            }
            zhen.GetComponent<BoxCollider>().enabled = true;
            if(!isNojb)
            {
            drawType = 2;
            GetGoodsType();
            count = 0;
            }
            else
            {
                drawType = 0;
                isNojb = false;
            }
        }
        /// <summary>
        /// On Code.OK the result is stored and drawType goes back to 0, so later draws use the
        /// default. Codes 300 and Code.FAIL show info, and Code.FAIL also sets isNojb; any other
        /// code raises nothing.
        /// </summary>
        private void GetGoodsType()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();

                JsonObject jsonObj = new JsonObject();
                jsonObj.Add("drawType",drawType);
                jsonObj.Add("playerId", AppData.playerId);
                pclient.request("area.custHandler.newGetPrize", jsonObj, (data) =>
                {
                    
                    string str = data.ToString();
                    Debuger.Log(str);
                    JsonData result = JsonMapper.ToObject(str);
                    if ((int)result["code"] == Code.OK)
                    {
                        Type = (int)result["type"];
                        isOK = true;
                        info= (string)result["info"];
                        drawType = 0;
                        // Lets Update disable the Zhen collider once, when the animation starts.
                        isbox = true;
                    }
                    else if ((int)result["code"] == 300)
                    {
                        info = (string)result["info"];
                        isFaild = true;
                    }
                    else if ((int)result["code"] == Code.FAIL)
                    {
                        isNojb = true;
                        info = (string)result["info"];
                        isFaild = true;
                    }
                });
            }
            catch (System.Exception)
            {
            }
        }
        private int cureenIndex = 0;//开始数
         private ArrayList up;//显示的精灵图片
         private int index=1;//a=b之前的一次
         private int count = 0;//转动圈数
         private bool isbox = false;///是否关闭box开关
	}
}
