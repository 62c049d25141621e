/*
 * Shows picture and phrase messages at the four seats and builds the pickers they are chosen from.
 * Update reacts to SceneSet flags. isbiaoq or isduih opens one picker and hides the other, and
 * builds its items only on the first open. isSend shows the message in SceneSet.bq at the seat
 * given by its actor. Each shown message goes into a per-seat slot with a frame counter, and
 * BaoQingZs and DuihuaZs hide it after 60 or 120 frames. The public statics isbuttonbq, isbuttondh
 * and sentSound are set here.
 */
using LitJson;
using Pomelo.DotNetClient;
using Lantatix.Model;
using Lantatix.Utils;
using SimpleJson;
using UnityEngine;
using System.Collections;



namespace Lantatix.Sc0005
{
    public class BiaoQDuihua : MonoBehaviour {

        /// <summary>
        /// True until the picture picker has been filled, so its 70 items are built once per scene
        /// load; isDuihLloading does the same for phrases.
        /// </summary>
        private bool isBiaoqloading;
        private bool isDuihLloading;
   
        /// <summary>
        /// Per-seat slots for a shown message: 1 player, 2 right, 3 top, 4 left. A non-null slot
        /// means its frame counter is running.
        /// </summary>
        private GameObject biaoqShown1;
        private GameObject biaoqShown2;
        private GameObject biaoqShown3;
        private GameObject biaoqShown4;
        private GameObject duihShown1;
        private GameObject duihShown2;
        private GameObject duihShown3;
        private GameObject duihShown4;

        /// <summary>
        /// Frames each slot has been shown; reset to 0 whenever a new message fills the slot.
        /// </summary>
        private int biaoqFrames1;
        private int biaoqFrames2;
        private int biaoqFrames3;
        private int biaoqFrames4;
        private int duihFrames1;
        private int duihFrames2;
        private int duihFrames3;
        private int duihFrames4;


        /// <summary>
        /// Set true in Start and again when seat 1's picture is hidden; nothing in this class sets
        /// it false.
        /// </summary>
        public static bool isbuttonbq=false;
        /// <summary>
        /// Set true in Start and again when seat 1's phrase is hidden; nothing in this class sets
        /// it false.
        /// </summary>
        public static bool isbuttondh;

        /// <summary>
        /// Holds Time.timeSinceLevelLoad from Start; nothing else in this class changes it.
        /// </summary>
        public static float sentSound;


        void Start () {
            // Counters start at 0 and both load flags start true, so each picker is built on its
            // first open after a scene load.
            biaoqFrames2 = 0;
            biaoqFrames3 = 0;
            biaoqFrames4 = 0;
            biaoqFrames1 = 0;

            duihFrames1 = 0;
            duihFrames2 = 0;
            duihFrames3 = 0;
            duihFrames4 = 0;

            isbuttondh = true;
            isbuttonbq= true;

            isBiaoqloading = true;
            isDuihLloading = true;


            sentSound = Time.timeSinceLevelLoad;
		
        }
	
        // Update is called once per frame
         void Update () {
            // The flag is cleared in the same frame it is seen, so each time it is set the picture
            // picker opens once.
            if (SceneSet.isbiaoq)
            {
                WindowShows.Changyy.SetActive(false);
                WindowShows.biaoqing.SetActive(true);
             
                if (isBiaoqloading)
                {
                    // The clip range scales against a 776 by 387 reference; at 1552 by 774 both
                    // factors are 2, so x becomes 20824.
                    float wid = Screen.width / 776f;
                    float hid = Screen.height / 387f;
                
                 
                    WindowShows.bqpanel.clipRange = new Vector4(10412 * wid, -16000 * hid, 285000*wid, 155000*hid);

                    // The picker is made active before this call because GameObject.Find, used
                    // inside biaoQItem, only returns active objects.
                    biaoQItem(WindowShows.biaoqing);
                    isBiaoqloading = false;
                }

                SceneSet.isbiaoq = false;
            }

            if (SceneSet.isduih)
            {
                WindowShows.biaoqing.SetActive(false);
                WindowShows.Changyy.SetActive(true);
                if (isDuihLloading)
                {
                    // Same reference size and clip values as the picture picker.
                    float wid = Screen.width / 776f;
                    float hid = Screen.height / 387f;


                    WindowShows.dhpanel.clipRange = new Vector4(10412 * wid, -16000 * hid, 285000 * wid, 155000 * hid);

                    duiHuaItem(WindowShows.Changyy);
                    isDuihLloading = false;
                }
                SceneSet.isduih = false;
            }
            
            if (SceneSet.isSend)
            {
                // SceneSet.bq.type chooses the handler: 2 shows a phrase, 3 a picture, and 1 or
                // any other value nothing. Only Duihua and BiaoQing clear isSend.
                switch (SceneSet.bq.type)
                {
                    case 1:
                        break;
                    case 2:
                        Duihua();
                        break;
                    case 3:
                        BiaoQing();
                        break;
                }
            }

            // The countdowns run every frame, whether or not a message arrived.
            BaoQingZs();
            DuihuaZs();
        }

        void Duihua()
        {
            // The phrase list is 0-based while bq.action counts from 1, so action 3 shows list[2];
            // action 0 would index -1 and throw.
            ArrayList list = InitDataUtil.DuiHuaName();

            switch (SceneSet.bq.actor)
            {
                case 1:
                    WindowShows.playerDuih.SetActive(true);
                    // Seat 1's text position depends on PlayerCard.isLiaot; the other seats follow
                    // the same pattern with their own coordinates.
                    if (PlayerCard.isLiaot)
                    {
                        WindowShows.playerDuih.transform.localPosition =new Vector3(-160f,-41f,0f);
                    }
                    else
                    {
                        WindowShows.playerDuih.transform.localPosition = new Vector3(120f, -70f, 0f);
                    }
                    WindowShows.playerDuih.GetComponentInChildren<UILabel>().text = ((Duihua)list[SceneSet.bq.action - 1]).duihName;
                    // An odd roleId plays the object named Mduih plus the action number, an even
                    // one Wduih; for action 3 and roleId 4 it plays Wduih3.
                    if (SceneSet.player1.roleId % 2 == 1)
                    {
                        GameObject.Find("Mduih" + SceneSet.bq.action).GetComponent<AudioSource>().Play();
                    }
                    else
                    {
                        GameObject.Find("Wduih" + SceneSet.bq.action).GetComponent<AudioSource>().Play();
                    }
                    // Storing the shown object starts its 120-frame countdown in DuihuaZs, from
                    // 0 again when a new phrase replaces one still shown.
                    duihShown1 = WindowShows.playerDuih;
                    duihFrames1 = 0;
                  
                    break;
                case 2:
                    WindowShows.rightDuih.SetActive(true);
                    if (PlayerCard.isLiaot)
                        WindowShows.rightDuih.transform.localPosition = new Vector3(307f, -35f, 0f);
                    else
                        WindowShows.rightDuih.transform.localPosition = new Vector3(128f, 34f, 0f);
                    WindowShows.rightDuih.GetComponentInChildren<UILabel>().text = ((Duihua)list[SceneSet.bq.action - 1]).duihName;
                    if (SceneSet.player2.roleId % 2 == 1)
                    {
                        GameObject.Find("Mduih" + SceneSet.bq.action).GetComponent<AudioSource>().Play();
                    }
                    else
                    {
                        GameObject.Find("Wduih" + SceneSet.bq.action).GetComponent<AudioSource>().Play();
                    }
                    duihShown2 = WindowShows.rightDuih;
                    duihFrames2 = 0;
                    break;
                case 3:
                    WindowShows.topDuih.SetActive(true);
                    if (PlayerCard.isLiaot)
                        WindowShows.topDuih.transform.localPosition = new Vector3(-207f, 75f, 0f);
                    else
                        WindowShows.topDuih.transform.localPosition = new Vector3(-20f, -16f, 0f);
                    WindowShows.topDuih.GetComponentInChildren<UILabel>().text = ((Duihua)list[SceneSet.bq.action - 1]).duihName;
                    if (SceneSet.player3.roleId % 2 == 1)
                    {
                        GameObject.Find("Mduih" + SceneSet.bq.action).GetComponent<AudioSource>().Play();
                    }
                    else
                    {
                        GameObject.Find("Wduih" + SceneSet.bq.action).GetComponent<AudioSource>().Play();
                    }
                    duihShown3 = WindowShows.topDuih;
                    duihFrames3 = 0;
                    break;
                case 4:
                    WindowShows.leftDuih.SetActive(true);
                    if (PlayerCard.isLiaot)
                        WindowShows.leftDuih.transform.localPosition = new Vector3(-256f, 118f, 0f);
                    else
                        WindowShows.leftDuih.transform.localPosition = new Vector3(-45f, 70f, 0f);

                    WindowShows.leftDuih.GetComponentInChildren<UILabel>().text = ((Duihua)list[SceneSet.bq.action - 1]).duihName;
                    if (SceneSet.player4.roleId % 2 == 1)
                    {
                        GameObject.Find("Mduih" + SceneSet.bq.action).GetComponent<AudioSource>().Play();
                    }
                    else
                    {
                        GameObject.Find("Wduih" + SceneSet.bq.action).GetComponent<AudioSource>().Play();
                    }
                    duihShown4 = WindowShows.leftDuih;
                    duihFrames4 = 0;
                    break;
                // Unknown actor values show nothing but still clear isSend below.
                default:

                    break;
            }

            SceneSet.isSend = false;
        }

        /// <summary>
        /// Counts frames for each shown phrase and hides it on its 120th frame, clearing the slot
        /// so counting stops. The modulo-1 test holds on every frame, so the counter rises once per
        /// Update. Only slot 1 also sets isbuttondh back to true.
        /// </summary>
        private void DuihuaZs()
        {
            if (duihShown1 != null)
            {
                if (Time.frameCount % 1 == 0)
                    duihFrames1++;
                if (duihFrames1 == 120)
                {
                    duihShown1.SetActive(false);
                    isbuttondh = true;
                    duihShown1 = null;
                    duihFrames1 = 0;
                }
            }


            if (duihShown2 != null)
            {
                if (Time.frameCount % 1 == 0)
                    duihFrames2++;
                if (duihFrames2 == 120)
                {
                    duihShown2.SetActive(false);
                    duihShown2 = null;
                    duihFrames2 = 0;
                  
                }
            }

            if (duihShown3 != null)
            {
                if (Time.frameCount % 1 == 0)
                    duihFrames3++;
                if (duihFrames3 == 120)
                {
                    duihShown3.SetActive(false);
                    duihShown3 = null;
                    duihFrames3 = 0;
                }
            }


            if (duihShown4 != null)
            {
                if (Time.frameCount % 1 == 0)
                    duihFrames4++;
                if (duihFrames4 == 120)
                {
                    duihShown4.SetActive(false);
                    duihShown4 = null;
                    duihFrames4 = 0;
                }
            }
        }

        /// <summary>
        /// Shows picture bq.action at the seat given by bq.actor and starts that slot's 60-frame
        /// countdown. The sprite name is the action number as text, so action 12 shows sprite 12.
        /// Unknown actor values show nothing but still clear isSend.
        /// </summary>
        void BiaoQing()
        {

            switch (SceneSet.bq.actor)
            {
                case 1:
                    WindowShows.playerBiaoq.SetActive(true);
                    if (PlayerCard.isLiaot)
                    {
                        WindowShows.playerBiaoq.transform.localPosition = new Vector3(-265f, -90f, -3f);
                    }
                    else
                    {
                        WindowShows.playerBiaoq.transform.localPosition = new Vector3(-9f, -90f, -3f);
                    }
                    WindowShows.playerBiaoq.GetComponent<UISprite>().spriteName = SceneSet.bq.action.ToString();
                    biaoqShown1 = WindowShows.playerBiaoq;
                    biaoqFrames1 = 0;

                    // localScale is set to the tween's from value and the tween is reset, so each
                    // new picture grows from 50 to 98 again, even if the previous one is still
                    // shown.
                    biaoqShown1.transform.localScale = new Vector3(50f, 50f, 1f);
                    biaoqShown1.GetComponent<TweenScale>().Reset();
                    biaoqShown1.GetComponent<TweenScale>().to = new Vector3(98f, 98f, 1f);
                    biaoqShown1.GetComponent<TweenScale>().from = new Vector3(50f, 50f, 1f);
                    break;
                case 2:
                    WindowShows.rightBiaoq.SetActive(true);
                    if (PlayerCard.isLiaot)
                        WindowShows.rightBiaoq.transform.localPosition = new Vector3(367f, -30f, -3f);
                    else
                        WindowShows.rightBiaoq.transform.localPosition = new Vector3(128f, 34f, -3f);
                    WindowShows.rightBiaoq.GetComponent<UISprite>().spriteName = SceneSet.bq.action.ToString();
                    biaoqShown2 = WindowShows.rightBiaoq;
                    biaoqFrames2 = 0;

                    biaoqShown2.transform.localScale = new Vector3(50f, 50f, 1f);
                    biaoqShown2.GetComponent<TweenScale>().Reset();
                    biaoqShown2.GetComponent<TweenScale>().to = new Vector3(98f, 98f, 1f);
                    biaoqShown2.GetComponent<TweenScale>().from = new Vector3(50f, 50f, 1f);
                    break;
                case 3:
                    WindowShows.topBiaoq.SetActive(true);
                    if (PlayerCard.isLiaot)
                        WindowShows.topBiaoq.transform.localPosition = new Vector3(-235f, 205f, -3f);
                    else
                        WindowShows.topBiaoq.transform.localPosition = new Vector3(-9f, 120f, -3f);
                    WindowShows.topBiaoq.GetComponent<UISprite>().spriteName = SceneSet.bq.action.ToString();
                    biaoqShown3 = WindowShows.topBiaoq;
                    biaoqFrames3 = 0;

                    biaoqShown3.transform.localScale = new Vector3(50f, 50f, 1f);
                    biaoqShown3.GetComponent<TweenScale>().Reset();
                    biaoqShown3.GetComponent<TweenScale>().to = new Vector3(98f, 98f, 1f);
                    biaoqShown3.GetComponent<TweenScale>().from = new Vector3(50f, 50f, 1f);
                    break;

                case 4:
                    WindowShows.leftBiaoq.SetActive(true);
                    if (PlayerCard.isLiaot)
                        WindowShows.leftBiaoq.transform.localPosition = new Vector3(-364f, 50f, -3f);
                    else
                        WindowShows.leftBiaoq.transform.localPosition = new Vector3(-120f, 12f, 0f);
                    WindowShows.leftBiaoq.GetComponent<UISprite>().spriteName = SceneSet.bq.action.ToString();
                    biaoqShown4 = WindowShows.leftBiaoq;
                    biaoqFrames4 = 0;

                    biaoqShown4.transform.localScale = new Vector3(50f, 50f, 1f);
                    biaoqShown4.GetComponent<TweenScale>().Reset();
                    biaoqShown4.GetComponent<TweenScale>().to = new Vector3(98f, 98f, 1f);
                    biaoqShown4.GetComponent<TweenScale>().from = new Vector3(50f, 50f, 1f);
                    break;
            }

            SceneSet.isSend = false;   
        }

        /// <summary>
        /// Same countdown as DuihuaZs, but pictures hide after 60 frames, and only slot 1 also sets
        /// isbuttonbq back to true.
        /// </summary>
        private void BaoQingZs()
        {
           
            if (biaoqShown1 != null)
            {
                if (Time.frameCount % 1 == 0)
                    biaoqFrames1++;
                if (biaoqFrames1 == 60)
                {
                    biaoqShown1.SetActive(false);
                    isbuttonbq = true;
                    biaoqShown1 = null;
                    biaoqFrames1 = 0;
                }
            }


            if (biaoqShown2 != null)
            {
                if (Time.frameCount % 1 == 0)
                    biaoqFrames2++;
                if (biaoqFrames2 == 60)
                {
                    biaoqShown2.SetActive(false);
                    biaoqShown2 = null;
                    biaoqFrames2 = 0;
                }
            }

            if (biaoqShown3 != null)
            {
                if (Time.frameCount % 1 == 0)
                    biaoqFrames3++;
                if (biaoqFrames3 == 60)
                {
                    biaoqShown3.SetActive(false);
                    biaoqShown3 = null;
                    biaoqFrames3 = 0;
                }
            }


            if (biaoqShown4 != null)
            {
                if (Time.frameCount % 1 == 0)
                    biaoqFrames4++;
                if (biaoqFrames4 == 60)
                {
                    biaoqShown4.SetActive(false);
                    biaoqShown4 = null;
                    biaoqFrames4 = 0;
                }
            }
        }
    


        /// <summary>
        /// Fills the grid with 70 copies of the Sc0005/imag prefab, named imag1 to imag70, each
        /// showing the sprite named by its number; then asks UIGrid to reposition them.
        /// </summary>
        private void biaoQItem(GameObject grid)
        {

            for (int i = 1; i <= 70; i++)
            {
                GameObject g = (GameObject)Instantiate(Resources.Load("Sc0005/imag"));

                g.name = "imag" + i;
                g.transform.parent = grid.transform;
                // The copy is looked up again by its new name among active objects; the grid was
                // made active before this call.
                GameObject gg = GameObject.Find(g.name);
                // Local position and scale are reset after parenting, so every item starts at the
                // grid origin at unit scale before UIGrid places it.
                gg.transform.localPosition = new Vector3(0, 0, 0);
                gg.transform.localScale=new Vector3(1,1,1);

                gg.GetComponentInChildren<UISprite>().spriteName = i.ToString();

            }

            // repositionNow asks the NGUI UIGrid to lay out the new children.
            grid.GetComponent<UIGrid>().repositionNow = true;
        }


        /// <summary>
        /// Builds one copy of the Sc0005/duih prefab per phrase, named duih1 to duihN with list[i -
        /// 1] as its label text, so the picker order matches the phrase numbers Duihua uses.
        /// </summary>
        private void duiHuaItem(GameObject grid)
        {
            ArrayList list = InitDataUtil.DuiHuaName();

            // The 1-based counter matches the item names and bq.action numbers; for five phrases
            // it runs 1 to 5 and reads list[0] to list[4].
            for (int i = 1; i <=list.Count; i++)
            {
                GameObject g = (GameObject)Instantiate(Resources.Load("Sc0005/duih"));

                g.name = "duih" + i;
                g.transform.parent = grid.transform;
                GameObject gg = GameObject.Find(g.name);
                gg.transform.localPosition = new Vector3(0, 0, 0);
                gg.transform.localScale = new Vector3(1, 1, 1);
                gg.GetComponentInChildren<UILabel>().text = ((Duihua)list[i - 1]).duihName;
            }

            grid.GetComponent<UIGrid>().repositionNow = true;
        }


    }

}
