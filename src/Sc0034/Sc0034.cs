/*
 * Runs a help scene with four tabs and a feedback form. Start fills three labels from MahGuize
 * text, sizes the clip area of the scrolling list to the screen and leaves only the first grid
 * visible. Each tab handler moves the marker, resets the list and shows its own grid. The feedback
 * handler trims the input and sends it to the server; the reply callback only sets flags, and
 * Update reads them and slides a success label upward before clearing the input. Escape and the
 * back button both return to the scene stored in AppData.sceneName.
 */
using UnityEngine;
using Lantatix.Model;
using Lantatix.Utils;
using Pomelo.DotNetClient;
using SimpleJson;
using LitJson;
using System;

namespace Lantatix.Sc0034{

    public class Sc0034 : MonoBehaviour

    {

        private PomeloClient pclient;

        private UILabel cl1;

        private UILabel cl2;

        private UILabel cl3;

        private GameObject goGrid1;

        private GameObject goGrid2;

        private GameObject goGrid3;

        private GameObject goGrid4;

        private UIPanel uiPanelList;

        private GameObject sanjiao;

        private UIInput adviceInput;

        private string msgAdvice;

        private GameObject tipMsg;

        /// <summary>
        /// Set by the SaveMessage callback. Update keeps moving the tip while it is true and clears
        /// it when the slide ends.
        /// </summary>
        private bool isSucceed=false;//反馈是否成功

        private bool isFail=false;//反馈是否失败

        // Use this for initialization
        void Start()
        {

            UIButtonSound[] uis = GameObject.Find("Anchor").GetComponentsInChildren<UIButtonSound>();
            for (int i = 0; i < uis.Length; i++)
            {
                // A saved sound value of 1 disables button sounds and any other value enables
                // them, with the volume taken from soundValue.
                uis[i].volume = PlayerPrefs.GetFloat("soundValue");
                if (PlayerPrefs.GetInt("sound") == 1)
                {
                    uis[i].enabled = false;
                }
                else
                {
                    uis[i].enabled = true;
                }
            }

            uiPanelList = GameObject.Find("PanelList").GetComponent<UIPanel>();

            // The clip rectangle is scaled on each axis by the screen's ratio to 610 by 379. On a
            // 1220 by 758 screen both ratios are 2, giving x 140000, width 640000 and height
            // 520000.
            float _width = Screen.width / 610.0f;
            float _height = Screen.height / 379.0f;

            Debuger.Log(Screen.width + " " + Screen.height);

            uiPanelList.clipRange = new Vector4(70000 * _width, 0, 320000 * _width, 260000 * _height);

            sanjiao = GameObject.Find("Sanjiao");

            tipMsg = GameObject.Find("tipMsg");
            // The tip is hidden only after it is found, since Find returns only active objects.
            tipMsg.SetActive(false);

            cl1 = GameObject.Find("Label1").GetComponent<UILabel>();
            cl2 = GameObject.Find("Label2").GetComponent<UILabel>();
            cl3 = GameObject.Find("Label3").GetComponent<UILabel>();
            adviceInput = GameObject.Find("aInput").GetComponent<UIInput>();

            goGrid1 = GameObject.Find("GoGrid1");
            goGrid2 = GameObject.Find("GoGrid2");
            goGrid3 = GameObject.Find("GoGrid3");
            goGrid4 = GameObject.Find("GoGrid4");

            cl1.text = MahGuize.guize;
            cl2.text = MahGuize.gameDou;
            cl3.text = MahGuize.gameTitle;

            // Only the first grid stays visible at start.
            goGrid2.SetActive(false);
            goGrid3.SetActive(false);
            goGrid4.SetActive(false);
        }

        // Update is called once per frame
        void Update()
        {
            if (isSucceed)
            {
                tipMsg.SetActive(true);
                tipMsg.GetComponent<UILabel>().text = "反馈成功！";
                // Translate moves the tip 2 units a frame along its own axes. Once its local y
                // reaches 100, it is put back at (105, 0, -2) and hidden, the input is cleared and
                // the flag is reset, so the next success slides again from the same start.
                tipMsg.transform.Translate(0, 2, 0);
                if (tipMsg.transform.localPosition.y >= 100.0f)
                {
                    tipMsg.transform.localPosition = new Vector3(105, 0, -2);
                    adviceInput.text = string.Empty;
                    tipMsg.SetActive(false);
                    isSucceed = false;
                }
            }

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // The stored scene and the current one are swapped before loading. The scene being
                // opened then finds this scene's name in AppData.sceneName and can return here.
                string name = AppData.sceneName;
                AppData.sceneName = Application.loadedLevelName;
                Application.LoadLevel(name);
            }
        }

        void YxgzClick()
        {
            // The four tab handlers differ only in the marker's y (110, 20, -70, -160, each 90
            // apart) and in which grid is shown. Each one resets the list position and recomputes
            // the clip area from the current screen size, as Start does.
            sanjiao.transform.localPosition = new Vector3(-147, 110, -1);
            uiPanelList.transform.localPosition = new Vector3(0, 0, 0);
            uiPanelList.clipRange = new Vector4(70000 * Screen.width / 610.0f, 0, 320000 * Screen.width / 610.0f, 260000 * Screen.height / 379.0f);

            goGrid1.SetActive(true);
            goGrid2.SetActive(false);
            goGrid3.SetActive(false);
            goGrid4.SetActive(false);
        }
        void YxdClick()
        {
            sanjiao.transform.localPosition = new Vector3(-147, 20, -1);
            uiPanelList.transform.localPosition = new Vector3(0, 0, 0);
            uiPanelList.clipRange = new Vector4(70000 * Screen.width / 610.0f, 0, 320000 * Screen.width / 610.0f, 260000 * Screen.height / 379.0f);

            goGrid1.SetActive(false);
            goGrid2.SetActive(true);
            goGrid3.SetActive(false);
            goGrid4.SetActive(false);
        }
        void ChClick()
        {
            sanjiao.transform.localPosition = new Vector3(-147, -70, -1);
            uiPanelList.transform.localPosition = new Vector3(0, 0, 0);
            uiPanelList.clipRange = new Vector4(70000 * Screen.width / 610.0f, 0, 320000 * Screen.width / 610.0f, 260000 * Screen.height / 379.0f);

            goGrid1.SetActive(false);
            goGrid2.SetActive(false);
            goGrid3.SetActive(true);
            goGrid4.SetActive(false);
        }
        void YjfkClick()
        {
            sanjiao.transform.localPosition = new Vector3(-147, -160, -1);
            uiPanelList.transform.localPosition = new Vector3(0, 0, 0);
            uiPanelList.clipRange = new Vector4(70000 * Screen.width / 610.0f, 0, 320000 * Screen.width / 610.0f, 260000 * Screen.height / 379.0f);

            goGrid1.SetActive(false);
            goGrid2.SetActive(false);
            goGrid3.SetActive(false);
            goGrid4.SetActive(true);
        }

        //回退按钮
        void OnGoHome()
        {
            string name = AppData.sceneName;
            AppData.sceneName = Application.loadedLevelName;
            Application.LoadLevel(name);
        }

        //发送
        void SendAdvice()
        {
            // Clearing isSucceed first means the tip starts moving only after this message's
            // reply. Text that is empty after trimming is not sent.
            isSucceed = false;
            msgAdvice = adviceInput.text;
            msgAdvice = msgAdvice.Trim();
            if (msgAdvice != string.Empty)
            {
                Debuger.Log("提交的消息:" + msgAdvice);
                SaveMessage();
            }
        }

        //保存消息
        private void SaveMessage()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject jo = new JsonObject();
                // The request carries the trimmed text, a fixed qq value and the player id. A
                // reply with Code.OK starts the success tip and any other code sets isFail.
                // Exceptions while sending are caught and ignored, so nothing changes on screen.
                jo.Add("ideas", msgAdvice);
                jo.Add("qq", "123654");
                jo.Add("playerId", AppData.playerId);
                pclient.request("area.custHandler.giveIdeas", jo,
                    data =>
                    {

                        string json = data.ToString();
                        Debuger.Log(json);
                        //读取Json字符串
                        JsonData jd = LitJson.JsonMapper.ToObject(json);
                        if ((int)jd["code"] == Code.OK)
                        {
                            isSucceed = true;
                        }
                        else
                        {
                            isFail = true;
                        }
                    }
                    );
            }
            catch (Exception)
            {

            }
        }
    }
}
