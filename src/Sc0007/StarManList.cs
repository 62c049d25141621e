/*
 * Shows a ranked list of famous players fetched from a Pomelo server and lets the player claim a
 * wage reward. Start applies the saved sound settings to the buttons, caches labels, sprites and
 * panels, hides the reward window, help panel and tip, scales the list's clip area and then
 * requests the list. The request callbacks only fill fields and raise the isLoadData or
 * isReceiveSucced flag. Update polls those flags, builds the rows or fills the reward window, and
 * clears them, so rows and the window are only built or shown from Update. OnGetPrize greys out
 * the button it is given and sends the wage request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Pomelo.DotNetClient;
using LitJson;
using SimpleJson;
using Lantatix.Utils;
using Lantatix.Model;
namespace Lantatix.Sc0007
{
    public class StarManList : MonoBehaviour
    {
        PomeloClient pclient;
        UIPanel uiPanelList;
        GameObject goGrid;
        List<FamousPerson> backList = new List<FamousPerson>();
        bool isLoadData = false;
        bool isReceiveSucced = false;
        GameObject tipMgs;
        bool isTmUp = false;
        GameObject lButtonOb;
        UILabel labelM1;
        UILabel labelM2;
        int douNum;
        int awardId;
        int awardNum;
        UISprite sprite_prop1;
        UISprite sprite_prop2;
        GameObject panelWindow;
        GameObject panelSm;
        bool isHaveMe = false;
        int myIndex;
        float sw;
        float sh;
        void Start()
        {
            // Each button's volume comes from the saved soundValue; a saved sound value of 1
            // disables the button's sound component, and any other value, including the default 0
            // when the key is missing, enables it.
            UIButtonSound[] uiBs=GameObject.Find ("Anchor").GetComponentsInChildren<UIButtonSound>();
            for(int i=0;i< uiBs.Length;i++){
                uiBs[i].volume=PlayerPrefs.GetFloat("soundValue");

                if(PlayerPrefs.GetInt("sound")==1){
                    uiBs[i].enabled=false;
                }else{
                    uiBs[i].enabled=true;
                }
            }
            labelM1 = GameObject.Find("Label_m1").GetComponent<UILabel>();
            labelM2 = GameObject.Find("Label_m2").GetComponent<UILabel>();
            sprite_prop1 = GameObject.Find("Sprite_prop1").GetComponent<UISprite>();
            sprite_prop2 = GameObject.Find("Sprite_prop2").GetComponent<UISprite>();
            panelWindow = GameObject.Find("PanelWindow");
            // PanelWindow and PanelSm are looked up before being hidden because GameObject.Find
            // does not return inactive objects; later toggles use these cached references.
            panelWindow.SetActive(false);
            uiPanelList = GameObject.Find("PanelList").GetComponent<UIPanel>();
            // The reference size here is 589 by 383, so 1178 by 766 gives sw and sh of 2; sh is
            // kept for the grid scroll in Update.
            sw = Screen.width / 589f;
            sh = Screen.height / 383f;
            uiPanelList.clipRange = new Vector4(0f, -20000f * sh, 470000f * sw, 220000f * sh);
            Debuger.Log(Screen.width + " " + Screen.height);
            goGrid = GameObject.Find("GoGrid");
            tipMgs = GameObject.Find("TipMsg");
            panelSm = GameObject.Find("PanelSm");
            panelSm.SetActive(false);
            tipMgs.SetActive(false);
            // Called last so goGrid and the panels are cached before any response can raise
            // isLoadData.
            getStarkList();
        }
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.LoadLevel("Sc0003");
            }
            if (isLoadData)
            {
                // Rows are built only from Update, once the callback has filled backList and
                // raised isLoadData.
                addStarItem();
                if (backList.Count < 5)
                {
                    goGrid.GetComponent<BoxCollider>().enabled = false;
                }
                // Scrolls so the player's own row is in view when it lies past index 4, moving the
                // grid up by 70 × 0.9 × sh per row beyond it; with myIndex 7 and sh 2 that is 3 ×
                // 63 × 2 = 378 units.
                if (isHaveMe && myIndex > 4)
                {
                    goGrid.transform.localPosition = new Vector3(goGrid.transform.localPosition.x, goGrid.transform.localPosition.y + (myIndex - 4) * 70 * 0.9f * sh, 0);
                }
                // Clearing the flag keeps the rows from being built again on the next frame.
                isLoadData = false;
            }
            if (isReceiveSucced)
            {
                panelWindow.SetActive(true);
                // Values come from the wage response stored by ReceiveTask; the sprite name is
                // "prop" followed by awardId, e.g. "prop3".
                labelM1.text = awardNum.ToString();
                labelM2.text = douNum.ToString();
                sprite_prop1.spriteName = "prop" + awardId;
                isReceiveSucced = false;
                isTmUp = true;
            }
        }
        /// <summary>
        /// Greys the clicked row's background and disables its collider before the request, so the
        /// same prize cannot be requested twice from that row.
        /// </summary>
        private void OnGetPrize(GameObject it)
        {
            UISprite bgs = it.transform.FindChild("Background").GetComponent<UISprite>();
            bgs.spriteName = "lingay";
            bgs.color = Color.white;
            it.GetComponent<BoxCollider>().enabled = false;
            ReceiveTask();
        }
        void OnGoHome()
        {
            Application.LoadLevel(AppData.sceneName);
        }
        void OnHiddenWindow()
        {
            panelWindow.SetActive(false);
        }
        void OnHelp()
        {
            // Toggles the help panel, while helpWindowHidden only closes it.
            if (panelSm.activeSelf)
            {
                panelSm.SetActive(false);
            }
            else
            {
                panelSm.SetActive(true);
            }
        }
        void helpWindowHidden()
        {
            panelSm.SetActive(false);
        }
        /// <summary>
        /// Builds one Star prefab row per backList entry under GoGrid. Child components are taken
        /// by position, so the prefab needs at least six UISprites in this order: head, tens digit,
        /// units digit, own marker, title, background.
        /// </summary>
        private void addStarItem()
        {
            GameObject obTitle;
            int rank = 0;
            int rankUnit = 0;
            for (int i = 0; i < backList.Count; i++)
            {
                GameObject starItemOne = (GameObject)Instantiate(Resources.Load("Sc0007/Star"));
                starItemOne.name = "StarItem" + i;
                starItemOne.transform.parent = GameObject.Find("GoGrid").transform;
                GameObject InitItem = GameObject.Find(starItemOne.name);

                InitItem.transform.localPosition = new Vector3(0f, 0f, 0f);
                InitItem.transform.localScale = new Vector3(1f, 1f, 1f);
                UILabel label = InitItem.GetComponentsInChildren<UILabel>()[0];
                UISprite headPic = InitItem.GetComponentsInChildren<UISprite>()[0];
                UISprite pmTitle = InitItem.GetComponentsInChildren<UISprite>()[4];
                UISprite backWall = InitItem.GetComponentsInChildren<UISprite>()[5];
                UISprite pmmNum = InitItem.GetComponentsInChildren<UISprite>()[1];
                UISprite pmmGeNum = InitItem.GetComponentsInChildren<UISprite>()[2];
                UISprite meImage = InitItem.GetComponentsInChildren<UISprite>()[3];
                UIButton fellButton = InitItem.GetComponentsInChildren<UIButton>()[0];

                // Each row's button is named after its playerId and sends its message to the
                // Camera object, where this script's handlers live.
                fellButton.name = "Button" + backList[i].playerId;
                fellButton.GetComponent<UIButtonMessage>().target = GameObject.Find("Camera");
                headPic.spriteName = "head" + backList[i].roleId;
                pmTitle.spriteName = "title" + backList[i].level;
                label.text = backList[i].nickname;
                // isSelf 0 always greys and disables the button; isSelf 1 leaves it active only
                // while status is 0; any other isSelf value leaves it as the prefab made it.
                if (backList[i].isSelf == 0)
                {
                    backWall.spriteName = "lingay";
                    fellButton.GetComponent<BoxCollider>().enabled = false;
                }
                else if (backList[i].isSelf == 1)
                {
                    if (backList[i].status == 0)
                    {

                    }
                    else
                    {
                        backWall.spriteName = "lingay";
                        fellButton.GetComponent<BoxCollider>().enabled = false;
                    }
                }
                obTitle = pmTitle.transform.gameObject;
                // The title sprite is scaled to half its outer size in the atlas, so titles of
                // different sizes keep their proportions.
                obTitle.transform.localScale = new Vector3(obTitle.GetComponent<UISprite>().atlas.GetSprite(pmTitle.spriteName).outer.width * 0.5f, obTitle.GetComponent<UISprite>().atlas.GetSprite(pmTitle.spriteName).outer.height * 0.5f, 1f);
                rank = i + 1;
                rankUnit = rank % 10;
                // Rank digits: rank 1 to 9 hides the tens sprite and shows only the units; from
                // index 9 on, the tens sprite shows the first digit. Rank 12 gives "n1" and "n2".
                if (i < 9)
                {
                    pmmNum.gameObject.SetActive(false);
                }
                else
                {
                    pmmNum.spriteName = "n" + rank.ToString().Substring(0, 1);
                }
                pmmGeNum.spriteName = "n" + rankUnit.ToString();
                // The player's own row is found by nickname; if several match, myIndex keeps the
                // last one.
                if (AppData.nickname == backList[i].nickname)
                {
                    meImage.spriteName = "my";
                    isHaveMe = true;
                    myIndex = i;
                }
            }
            // repositionNow makes the UIGrid lay out the new rows on its next update instead of
            // leaving them at the origin.
            goGrid.GetComponent<UIGrid>().repositionNow = true;
        }
        /// <summary>
        /// Sends an empty request for the famous list. Only when the code is OK and famousData is
        /// present does it append one FamousPerson per entry to backList and raise isLoadData.
        /// Exceptions thrown while sending are swallowed.
        /// </summary>
        void getStarkList()
        {

            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject jsO = new JsonObject();

                pclient.request("area.famousHandler.getFamousArr", jsO, data =>
            {
                string json = data.ToString();
                Debuger.Log(json);
                JsonData jd = JsonMapper.ToObject(json);
                int code = (int)jd["code"];
                if (code == Code.OK)
                {
                    JsonData fm = jd["famousData"];
                    if (fm != null)
                    {
                        int playerId = 0;
                        int roleId = 0;
                        string nickname = string.Empty;
                        int level = 0;
                        int status = 0;
                        int isSelf = 0;
                        FamousPerson fp = new FamousPerson();
                        for (int i = 0; i < fm.Count; i++)
                        {
                            // Each entry is serialized and parsed again, then its six fields are
                            // read as ints, except nickname, which is read as a string.
                            JsonData jdl = JsonMapper.ToObject(fm[i].ToJson());
                            playerId = (int)jdl["playerId"];
                            roleId = (int)jdl["roleId"];
                            nickname = (string)jdl["nickname"];
                            level = (int)jdl["level"];
                            status = (int)jdl["status"];
                            isSelf = (int)jdl["isSelf"];
                            fp = new FamousPerson(playerId, roleId, nickname, level, status, isSelf);
                            backList.Add(fp);
                        }
                        isLoadData = true;
                    }
                }
            }
            );

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Sends the player's own playerId as a wage claim. On an OK code it stores the bean count,
        /// award id and award amount, then raises isReceiveSucced so Update fills and shows the
        /// reward window. Failures while sending are swallowed, and other codes leave the window
        /// hidden.
        /// </summary>
        void ReceiveTask()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject jsO = new JsonObject();
                jsO.Add("playerId", AppData.playerId);
                pclient.request("area.famousHandler.wage", jsO, data =>
            {
                string json = data.ToString();
                Debuger.Log(json);
                JsonData jd = JsonMapper.ToObject(json);
                int code = (int)jd["code"];
                if (code == Code.OK)
                {
                    // The success flag is set after the amounts, so Update never shows old values.
                    douNum = (int)jd["douNum"];
                    awardId = (int)jd["awardId"];
                    awardNum = (int)jd["awardNum"];
                    isReceiveSucced = true;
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
