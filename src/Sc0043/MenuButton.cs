/*
 * Loads the player's activity data once and switches between the four activity tabs. Awake creates
 * the shared static hd and sends getPlayerMessage. The callback fills hd and raises isSever. The
 * next Update copies the data into InitWindows' labels for whichever tab opened first, then clears
 * the flag. The tab handlers show one content page and hide the rest. The draw tab also starts a
 * scrolling notice (Gongg), and the ranking tab sets up a tween and adds the extra ranking rows
 * once.
 */
using UnityEngine;
using LitJson;
using SimpleJson;
using System;
using Lantatix.Utils;
using Lantatix.Model;
using Lantatix.Sc0003;

namespace Lantatix.Sc0043
{
	public class MenuButton : MonoBehaviour
	{
        private Pomelo.DotNetClient.PomeloClient pclient;
        /// <summary>
        /// Activity data shared with ChouJiangRMB, HuoDong1 and HuoDong3. Each Awake of this
        /// component replaces it with a new empty object.
        /// </summary>
        public static Huod hd;
        private bool isSever;
        private UILabel label_gg ;
        private GameObject PanelGg  ;
        /// <summary>
        /// Ensures the extra ranking rows are instantiated only the first time the ranking tab
        /// opens.
        /// </summary>
        private bool isOne;
        #region Unity method
        void Awake()
        {
            hd = new Huod();
            getPlayerMassage();
            PanelGg = GameObject.Find("PanelGg");
            label_gg = GameObject.Find("Label_gg").GetComponent<UILabel>();
        }
		// Use this for initialization
		void Start() {
            isOne = true;
            float wx = Screen.width / 798f;
            float hy = Screen.height / 435f;
            // The notice clip area is scaled against a 798x435 reference and hidden until the draw
            // tab opens.
            PanelGg.GetComponent<UIPanel>().clipRange = new Vector4(85000 * wx, -125000 * hy, 360000 * wx, 20000 * hy);
            PanelGg.SetActive(false);
		}
		
		// Update is called once per frame
		void Update() {
            if (isSever)
            {
                
                // Only the tab chosen by MainPanel.isChouj is filled here. The other tab is filled
                // by its own handler when opened.
                if (!MainPanel.isChouj)
                {

                    Debuger.Log(hd.inviteCode);
                    InitWindows.yaoqingma.text = hd.inviteCode;
                    // Ranking slots are filled only for as many entries as the server sent, so
                    // with one entry only the first label changes.
                    if (hd.yr.Count > 0)
                    {
                        InitWindows.one.text = ((YaoqRank)hd.yr[0]).nickname + "(已邀:" + ((YaoqRank)hd.yr[0]).cnt + ")";
                       
                    }
                    if (hd.yr.Count > 1)
                    {
                        InitWindows.two.text = ((YaoqRank)hd.yr[1]).nickname + "(已邀:" + ((YaoqRank)hd.yr[1]).cnt + ")";
                    }
                    if (hd.yr.Count > 2)
                    {
                        InitWindows.three.text =((YaoqRank)hd.yr[2]).nickname + "(已邀:" + ((YaoqRank)hd.yr[2]).cnt + ")";
                    }
                }
                else {
                    InitWindows.cishu.text ="[191970]今日剩余免费抽奖次数：[-]"+hd.drawCount;
                    InitWindows.cjdou.text = hd.prizeContent;
                    Gongg();
                }
                isSever = false;


            }
            // Escape returns to scene Sc0003 at any time, whether or not data has loaded.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.LoadLevel("Sc0003");
            }
		}

        private void getPlayerMassage()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject sendMessage = new JsonObject();
                sendMessage.Add("playerId", AppData.playerId);
                // The callback writes only into hd and raises isSever; the labels are set in
                // Update. A response that is not OK leaves hd empty, and nothing gets displayed.
                pclient.request("area.custHandler.getPlayerMessage", sendMessage, (data) =>
                {
                    string json = data.ToString();
                    Debuger.Log("json"+json);
                    JsonData obj = JsonMapper.ToObject(json);
                    if ((int)obj["code"] == Code.OK)
                    {


                        hd.inviteCode = (string)obj["inviteCode"];
                        hd.zhouRank = (int)obj["zhouRank"];
                        hd.isEnterYue = (bool)obj["isEnterYue"];
                        hd.change10 = (int)obj["change10"];
                        hd.change30 = (int)obj["change30"];
                        hd.change50 = (int)obj["change50"];
                        hd.change100 = (int)obj["change100"];
                        hd.drawCount = (int)obj["drawCount"];
                        hd.url = (string)obj["url"];
                        hd.notice = (string)obj["outNotice"];
                        hd.prizeContent = (string)obj["prizeContent"];
                        JsonData inviteRank = obj["inviteRank"];
                        // Ranking lists are appended to, not replaced, so they hold entries only
                        // from the single request made in Awake.
                        if (inviteRank != null)
                        {
                            for (int i = 0; i < inviteRank.Count; i++)
                            {
                                YaoqRank yaoqRank = new YaoqRank();
                                yaoqRank.nickname = (string)inviteRank[i]["nickname"];
                                yaoqRank.cnt = (int)inviteRank[i]["cnt"];
                                hd.yr.Add(yaoqRank);
                            }

                        }
                        JsonData matchRank = obj["matchRank"];
                        if (matchRank != null)
                        {
                            for (int i = 0; i < matchRank.Count; i++)
                            {
                                
                                hd.Rank.Add((string)matchRank[i]);
                            }
                        }
                        isSever = true;


                    }
                });
            }
            catch (Exception e)
            {

            }
        }
        #endregion
        #region public method
        /// <summary>
        /// Each tab handler does nothing if its page is already active, so repeated taps do not
        /// reset the view.
        /// </summary>
        void huodong1()
        {
            if (!InitWindows.content1.activeSelf)
            {
                InitWindows.panel4.SetActive(false);
                PanelGg.SetActive(false);
                InitWindows.content1.SetActive(true);
				InitWindows.content2.SetActive(false);
                InitWindows.content3.SetActive(false);
                InitWindows.content4.SetActive(false);
                InitWindows.panel.SetActive(false);
                InitWindows.yaoqingma.text = hd.inviteCode;
                if (hd.yr.Count > 0)
                {
                    InitWindows.one.text = ((YaoqRank)hd.yr[0]).nickname + "(已邀:" + ((YaoqRank)hd.yr[0]).cnt + ")";

                }
                if (hd.yr.Count > 1)
                {
                    InitWindows.two.text = ((YaoqRank)hd.yr[1]).nickname + "(已邀:" + ((YaoqRank)hd.yr[1]).cnt + ")";
                }
                if (hd.yr.Count > 2)
                {
                    InitWindows.three.text=((YaoqRank)hd.yr[2]).nickname + "(已邀:" + ((YaoqRank)hd.yr[2]).cnt + ")";
                }
			}

		}
		void huodong2(){
            if (!InitWindows.content2.activeSelf)
            {
                PanelGg.SetActive(false);
                InitWindows.content1.SetActive(false);
                InitWindows.content2.SetActive(true);
                InitWindows.panel4.SetActive(true);

                InitWindows.tp.enabled = true;
                InitWindows.tp.Reset();
                // The tween moves the list from y -20 to 41 per row beyond the fourth, minus 50.
                // For example, 10 ranking entries give 41 × 6 − 50 = 196.
                InitWindows.tp.to = new Vector3(170, 41 * (hd.Rank.Count - 4)-50, 0);
                InitWindows.tp.from= new Vector3(170, -20, 0);
                InitWindows.tp.delay = 0.2f;
                InitWindows.tp.duration = 8.5f;
                // The first three ranks go to the fixed labels, and only entries after the third
                // are added as rows.
                if (isOne && InitWindows.panel4.activeSelf)
                {
                    addItem();
                    if (hd.Rank.Count > 0)
                    {
                        InitWindows.label1.text = (string)hd.Rank[0];
                    }
                    if (hd.Rank.Count > 1)
                    {
                        InitWindows.label2.text = (string)hd.Rank[1];
                    }
                    if (hd.Rank.Count > 2)
                    {
                        InitWindows.label3.text =(string)hd.Rank[2];
                    }
                    isOne = false;
                }
                InitWindows.content3.SetActive(false);
                InitWindows.content4.SetActive(false);
                InitWindows.panel.SetActive(false);
            }
		}
        void huodong3()
        {
            if (!InitWindows.content3.activeSelf)
            {
                InitWindows.panel4.SetActive(false);
                PanelGg.SetActive(false);
                InitWindows.content1.SetActive(false);
                InitWindows.content2.SetActive(false);
                InitWindows.content3.SetActive(true);
                InitWindows.content4.SetActive(false);
                InitWindows.panel.SetActive(false);
            }
        }
		void huodong4(){
            if (!InitWindows.content4.activeSelf)
            {
                InitWindows.panel4.SetActive(false);
                InitWindows.content1.SetActive(false);
                InitWindows.content2.SetActive(false);
                InitWindows.content3.SetActive(false);
                InitWindows.content4.SetActive(true);
                InitWindows.panel.SetActive(true);
                InitWindows.cishu.text = "[191970]今日剩余免费抽奖次数：[-]" + hd.drawCount;
                InitWindows.cjdou.text = hd.prizeContent;
                Gongg();
            }
            
		}
        /// <summary>
        /// Starts the scrolling notice. Its path is based on the text length times the label's x
        /// scale. For example, 30 characters at scale 20 give 600, so on a 798-wide screen it runs
        /// from x 350 to −100. The duration uses integer division: 30 × 25 / 100 = 7 seconds, and
        /// fewer than 4 characters give 0.
        /// </summary>
        private void Gongg()
        {
            PanelGg.SetActive(true);
            label_gg.text = hd.notice;
            float wx = label_gg.text.Length * label_gg.transform.localScale.x;
            Debuger.Log("ddddd"+wx + "aaaaa" + label_gg.text.Length);
            label_gg.transform.GetComponent<TweenPosition>().from.x = wx/ 3 + 150*(Screen.width /798f);
            label_gg.transform.GetComponent<TweenPosition>().to.x = -wx / 3+100*(Screen.width /798f) ;
            label_gg.transform.GetComponent<TweenPosition>().duration = label_gg.text.Length * 25 / 100;
        }
		void back(){
			Application.LoadLevel("Sc0003");
		}
		void fenxiang(){
            StringUtil.ShareMethod();
        }
        private void addItem()
        {
            

            // Starts at index 3, so no rows are created when there are three or fewer entries.
            for (int i = 3; i < hd.Rank.Count ; i++)
            {
                
                GameObject objz = (GameObject)Instantiate(Resources.Load("Sc0043/name"));
                objz.name = "ran"+i;
                objz.transform.parent = GameObject.Find("HuafeiJL").transform;
                // Each row is found again by its unique name "ran" plus its index. This works
                // because the parent is active here.
                GameObject itemz = GameObject.Find(objz.name);
                itemz.transform.localPosition = new Vector3(0, 0, 0);
                itemz.transform.localScale = new Vector3(25, 25, 1);
                itemz.GetComponent<UILabel>().text = (string)hd.Rank[i];
                // Setting repositionNow makes the UITable lay out the new rows again.
                GameObject.Find("HuafeiJL").GetComponent<UITable>().repositionNow = true;
            }
        }
        #endregion
        #region private method
        #endregion
    }
}
