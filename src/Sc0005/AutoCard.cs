/*
 * Drives automatic play for seat 1. Update polls shared flags each frame, shows the result and
 * start windows, and sends againPlay or readyOK requests while their buttons are active. Server
 * replies only set fields such as isagainPlay, enterInfo or isStart, and Update acts on them on a
 * later frame. When seat 1 must act, Update marks an automatic move. onAutoHosting then picks an
 * action by a fixed priority over SceneSet.mj.nextActions, writes the action and tile into
 * SceneSet, and hides the action buttons through closeMoving. Hosting switches on by itself once
 * PlayerCard.times is 10 or less on seat 1's turn.
 */
using System;
using System.Linq;
using LitJson;
using Pomelo.DotNetClient;

using SimpleJson;
using UnityEngine;
using System.Collections;
using Lantatix.Model;
using Lantatix.Utils;



namespace Lantatix.Sc0005
{
    public class AutoCard 
        : MonoBehaviour {

        private PomeloClient pclient;

        /// <summary>
        /// Set by a successful againPlay reply; Update then clears it and reloads scene Sc0005.
        /// </summary>
        private bool isagainPlay;

        /// <summary>
        /// Set together with enMessage when againPlay fails; Update shows the info window once with
        /// that text and clears the flag.
        /// </summary>
        private bool enterInfo;
        /// <summary>
        /// Set by a successful readyOK reply; Update then hides the start button, which stops
        /// further readyOK calls.
        /// </summary>
        private bool isStart;

        /// <summary>
        /// Error text from a failed againPlay reply, written into the second UILabel under the info
        /// window.
        /// </summary>
        string enMessage = string.Empty;
        /// <summary>
        /// 托管
        /// </summary>
        private bool isAuto = false;
        /// <summary>
        /// Marks that an automatic move is due; Update sets it when seat 1 must act, and
        /// onAutoHosting clears it when the move is made.
        /// </summary>
        private bool isAutoChu = false;








        // Use this for initialization
        void Start () {
            // All flags start false, so nothing is sent or loaded until a reply or a turn sets
            // them.
            isagainPlay = false;
            enterInfo = false;
            isStart = false;
            isAuto = false;
            isAutoChu = false;

        }
	
        // Update is called once per frame
        void Update () {

            if (isagainPlay)
            {
                isagainPlay = false;
                // SceneSet.isend is cleared before Sc0005 is loaded again.
                SceneSet.isend = false;
                Application.LoadLevel("Sc0005");
            }


            if (enterInfo)
            {
                enterInfo = false;
                WindowShows.enterInfo.SetActive(true);
                WindowShows.enterInfo.GetComponentsInChildren<UILabel>()[1].text = enMessage;
            }
            if (WindowShows.overButton.activeSelf)
            {
                // onContinue is called on every frame the over button stays active; the scene
                // reload after a successful reply ends this.
                onContinue();
            }

            if (isStart)
            {
                isStart = false;
                
                WindowShows.startButtor.SetActive(false);
            }
            if (WindowShows.startButtor.activeSelf)
            {
                // readyOK is sent on each frame the start button is active; a successful reply
                // sets isStart, and the button is hidden on the following frame.
                readyOK();
            }

        

            if (isAuto)
            {
                // Once on, hosting is checked every frame, but onAutoHosting only acts on frames
                // that are multiples of 120.
                onAutoHosting();
            }

            // Runs when a tile has been played and seat 1 acts next. An empty action list, or any
            // code from 2 to 98, schedules an automatic move. Codes 5 and 2 set CardClick.ischu to
            // false and true, and the later one in the list wins, so [5, 2] leaves it true.
            if (PlayerCard.isOutcard&&SceneSet.mj.nextActor==1)
            {
                PlayerCard.isOutcard = false;
                if (SceneSet.mj.nextActions.Count <= 0)
                {
                    isAutoChu = true;
                }
                for (int i = 0; i < SceneSet.mj.nextActions.Count; i++)
                {
                    if ((int) SceneSet.mj.nextActions[i] > 1 && (int)SceneSet.mj.nextActions[i] < 99)
                    {
                        isAutoChu = true;
                    }
                    if ((int)SceneSet.mj.nextActions[i] == 5)
                    {
                        CardClick.ischu = false;
                    }
                    if ((int)SceneSet.mj.nextActions[i] == 2)
                    {
                        CardClick.ischu = true;
                    }
                }

            }
        
            // Turns hosting on once PlayerCard.times is 10 or below on seat 1's turn. It clears
            // SceneSet.istg, shows the robot and bgbutton objects and hides outCard. The isAuto
            // check keeps this from running again.
            if(PlayerCard.times<=10&&SceneSet.mj.nextActor==1&&isAuto==false)
            {
                isAuto = true;
                SceneSet.istg = false;
                WindowShows.robot.SetActive(true);
                WindowShows.bgbutton.SetActive(true);
                WindowShows.outCard.SetActive(false);

            

            }
           
        }

        private void onContinue()
        {

            // These shared values are reset at once, whether or not the server accepts the
            // request.
            SceneSet.myActId = 0;
            SceneSet.isSend = false;
            pclient = PomeloClientUtils.getPclient();
            JsonObject arg = new JsonObject();

            arg.Add("playerId", AppData.playerId);


            // The reply code decides between reloading the scene (isagainPlay) and showing its
            // info text (enterInfo); Update carries out both.
            pclient.request("area.playerHandler.againPlay", arg, (JsonObject data) =>
            {
                string jsonStr = data.ToString();
                Debuger.Log("jsonStr: " + jsonStr);
                JsonData jd = LitJson.JsonMapper.ToObject(jsonStr);
            
                if ((int)jd["code"] == Code.OK)
                {
                    isagainPlay = true;
                }
                else
                {
                  
                    enterInfo = true;
                    enMessage = (string)jd["info"];
                }
                return;

            }
                );
         

        
        }


        private void readyOK()
        {

            pclient = PomeloClientUtils.getPclient();
            JsonObject arg = new JsonObject();

            arg.Add("playerId", AppData.playerId);


            pclient.request("area.playerHandler.readyOK", arg, (JsonObject data) =>
            {
                string jsonStr = data.ToString();
                Debuger.Log("jsonStr: " + jsonStr);
                JsonData jd = LitJson.JsonMapper.ToObject(jsonStr);

                // Only an OK code sets isStart; any other reply leaves the start button up, so
                // readyOK is sent again on the next frame.
                if ((int)jd["code"] == Code.OK)
                {
                    isStart = true;
                }

                return;

            }
            );

        }



        /// <summary>
        /// Clears isAuto so Update stops calling onAutoHosting; isAutoChu and the robot window are
        /// left as they are.
        /// </summary>
        private void colseAuto()
        {
            isAuto = false;
          
        }

        /// <summary>
        /// Makes one automatic move when a move is pending and Time.frameCount is a multiple of
        /// 120, so at most one move per 120 frames. Branches are tried in a fixed order: an empty
        /// list or a first code of 2 discards a tile, then codes 9, 7, 2, 4, 3, 5, 6 and 10 are
        /// checked. Each branch writes SceneSet.action, SceneSet.cardId and SceneSet.actionLen. All
        /// but the two discard branches call closeMoving.
        /// </summary>
        private void onAutoHosting()
        {

            // isAutoChu stays set on other frames, so a pending move waits for the next multiple
            // of 120.
            if (isAutoChu&&Time.frameCount % 120 == 0)
            {
                isAutoChu = false;
                // Only the first entry is tested for 2 here; a 2 later in the list is reached by
                // the contains branch below once 9 and 7 are ruled out.
                if (SceneSet.mj.nextActions.Count <= 0 || (int) SceneSet.mj.nextActions[0] == 2)
                {
                    //自动出牌
                    SceneSet.action = 2;
                    // With PlayerCard.baooting set, the last tile in stand is discarded without a
                    // search; this needs stand to hold at least one tile.
                    if (PlayerCard.baooting)
                    {
                        SceneSet.cardId = (int) PlayerCard.stand[PlayerCard.stand.Count - 1];

                    }
                    else
                    {
                        // jiaoPai is asked first; a negative result means it gave no tile, and
                        // outCard picks one instead.
                        int paizId = AutoOutCard.jiaoPai(PlayerCard.stand);
                        Debuger.Log("=======jiaoCard============="+paizId);
                        if (paizId < 0)
                        {
                            SceneSet.cardId = AutoOutCard.outCard(PlayerCard.stand);
                            Debuger.Log("=======AutoOutCard=============" + SceneSet.cardId);
                        }
                        else
                        {
                            SceneSet.cardId = paizId;
                        }
                        // If the chosen id is not in stand, the last tile is used instead, so the
                        // id sent is one held in stand.
                        bool inHand = false;
                        for (int i = 0; i < PlayerCard.stand.Count; i++)
                        {
                            if ((int)PlayerCard.stand[i] == SceneSet.cardId)
                            {

                                inHand = true;
                                break;
                            }
                        }
                        if (!inHand)
                        {
                            SceneSet.cardId = (int)PlayerCard.stand[PlayerCard.stand.Count - 1];
                        }
                    }
                    // Worked case: stand is [3, 5, 5, 7], jiaoPai gives -1 and outCard gives 12.
                    // Since 12 is not held, cardId becomes 7, and the scan below removes index 3.
                    SceneSet.actionLen = SceneSet.lastactionLen;
                    int len = PlayerCard.stand.Count;
                    // Only the first matching tile is removed, so with two 5s one stays; the break
                    // also stops RemoveAt from shifting later entries into the scan.
                    for (int i = 0; i < len; i++)
                    {
                        if ((int)PlayerCard.stand[i] == SceneSet.cardId)
                        {
                            PlayerCard.stand.RemoveAt(i);
                            break;
                        }
                    }
                }
                else if (contains(SceneSet.mj.nextActions, 9))
                {
                    //杠
                    SceneSet.actionLen = SceneSet.lastactionLen;
                    // For codes 9 and 7 the tile sent is SceneSet.mj.cardId, not a tile taken from
                    // stand.
                    SceneSet.cardId = SceneSet.mj.cardId;
                    SceneSet.action = 9;
                    closeMoving();
                }
                else if (contains(SceneSet.mj.nextActions, 7))
                {
                    //报听
                    PlayerCard.baooting = true;
                    // Choosing code 7 sets PlayerCard.baooting for later moves. After that, codes
                    // 4, 3, 5, 6 and 10 are answered with action 8, and discards take the last
                    // tile in stand.
                    WindowShows.Baoting.SetActive(true);

                    SceneSet.actionLen = SceneSet.lastactionLen;
                    SceneSet.cardId = SceneSet.mj.cardId;
                    SceneSet.action = 7;
                    closeMoving();
                }
                else if (contains(SceneSet.mj.nextActions, 2))
                {
                    
                    //出牌
                    if (PlayerCard.baooting)
                    {
                        SceneSet.cardId = (int)PlayerCard.stand[PlayerCard.stand.Count - 1];
                    }
                    else
                    {
                        // Same choice as the first discard branch: jiaoPai, then outCard, then the
                        // last tile if the id is not held.
                        int paizId = AutoOutCard.jiaoPai(PlayerCard.stand);
                        Debuger.Log("============jiaoCard==========="+paizId);
                        if (paizId < 0)
                        {
                            SceneSet.cardId = AutoOutCard.outCard(PlayerCard.stand);
                            Debuger.Log("==========AutoOutCard===="+SceneSet.cardId);
                        }
                        else
                        {
                            SceneSet.cardId = paizId;
                        }
                        bool inHand = false;
                        for (int i = 0; i < PlayerCard.stand.Count; i++)
                        {
                            if ((int)PlayerCard.stand[i] == SceneSet.cardId)
                            {

                                inHand = true;
                                break;
                            }
                        }
                        if (!inHand)
                        {
                            SceneSet.cardId = (int)PlayerCard.stand[PlayerCard.stand.Count - 1];
                        }
                    }
              
                    SceneSet.actionLen = SceneSet.lastactionLen;

                    SceneSet.action = 2;
                    int len = PlayerCard.stand.Count;
                    for (int i = 0; i < len; i++)
                    {
                        if ((int)PlayerCard.stand[i] == SceneSet.cardId)
                        {
                            PlayerCard.stand.RemoveAt(i);
                            break;
                        }
                    }

                }
                else if (contains(SceneSet.mj.nextActions, 4))
                {
                    //碰
                    if (PlayerCard.baooting)
                    {
                        // With baooting set, code 4 is answered with action 8 and the same tile;
                        // codes 3, 5, 6 and 10 below do the same.
                        SceneSet.actionLen = SceneSet.lastactionLen;
                        SceneSet.cardId = SceneSet.mj.cardId;
                        SceneSet.action = 8;

                        closeMoving();
                    }
                    else
                    {
                        SceneSet.actionLen = SceneSet.lastactionLen;
                        SceneSet.cardId = SceneSet.mj.cardId;
                        SceneSet.action = 4;
                        closeMoving();
                    }


                }
                else if (contains(SceneSet.mj.nextActions, 3))
                {

                    if (PlayerCard.baooting)
                    {
                        SceneSet.actionLen = SceneSet.lastactionLen;
                        SceneSet.cardId = SceneSet.mj.cardId;
                        SceneSet.action = 8;

                        closeMoving();
                    }
                    else
                    {


                        SceneSet.actionLen = SceneSet.lastactionLen;
                        SceneSet.cardId = SceneSet.mj.cardId;
                        // Without baooting, code 3 is answered with action 8 when isJiaoPai holds
                        // for stand, and with 3 otherwise.
                        bool ist = AutoOutCard.isJiaoPai(PlayerCard.stand);
                        Debuger.Log("=========isJiaoPai========="+ist);
                        if (ist)
                        {
                            SceneSet.action = 8;
                        }
                        else
                        {
                            SceneSet.action = 3;
                        }


                        closeMoving();
                    }

                }

                else if (contains(SceneSet.mj.nextActions, 5))
                {
                    if (PlayerCard.baooting)
                    {
                        SceneSet.actionLen = SceneSet.lastactionLen;
                        SceneSet.cardId = SceneSet.mj.cardId;
                        SceneSet.action = 8;

                        closeMoving();
                    }
                    else
                    {
                        //胡
                        SceneSet.actionLen = SceneSet.lastactionLen;
                        SceneSet.cardId = SceneSet.mj.cardId;
                        SceneSet.action = 5;
                        closeMoving();
                    }



                }

                else if (contains(SceneSet.mj.nextActions, 6))
                {

                    if (PlayerCard.baooting)
                    {
                        SceneSet.actionLen = SceneSet.lastactionLen;
                        SceneSet.cardId = SceneSet.mj.cardId;
                        SceneSet.action = 8;
                        closeMoving();
                    }
                    else
                    {
                        //奇
                        SceneSet.actionLen = SceneSet.lastactionLen;

                        SceneSet.cardId = SceneSet.mj.cardId;
                        SceneSet.action = 6;
                        closeMoving();
                    }



                }

                else if (contains(SceneSet.mj.nextActions, 10))
                {
                  
                    if (PlayerCard.baooting)
                    {
                        SceneSet.actionLen = SceneSet.lastactionLen;
                        SceneSet.cardId = SceneSet.mj.cardId;
                        SceneSet.action = 8;
                     
                        closeMoving();
                    }
                    else
                    {
                        // The offered tile is sent unless the scan finds a run of four identical
                        // ids; the scan reads three tiles past i, so it stops three before the end.
                        SceneSet.cardId = SceneSet.mj.cardId;
                        for (int i = 0; i + 3 < PlayerCard.stand.Count; i++)
                        {
                            if ((int) PlayerCard.stand[i] == (int) PlayerCard.stand[i + 1] &&
                                (int) PlayerCard.stand[i + 1] == (int) PlayerCard.stand[i + 2] &&
                                (int) PlayerCard.stand[i + 2] == (int) PlayerCard.stand[i + 3])
                            {
                                // Example: stand [1, 4, 4, 4, 4, 8] matches at i = 1, so cardId
                                // becomes 4; only the first run found is used.
                                SceneSet.cardId = (int) PlayerCard.stand[i];
                                break;
                            }

                        }


                        SceneSet.actionLen = SceneSet.lastactionLen;
                        SceneSet.action = 10;
                        //暗杠
                        closeMoving();
                    }


                }

                // CardClick.ischu is cleared after any move made here, including a pass where no
                // branch matched.
                CardClick.ischu = false;


            }

        }

        /// <summary>
        /// 数组包含数
        /// </summary>
        private bool contains(ArrayList arr, int num)
        {

            bool isc = false;
            for (int i = 0; i < arr.Count; i++)
            {
                // Each element is unboxed as int, so the list must hold boxed ints; an empty list
                // returns false.
                if ((int) arr[i] == num)
                {
                    isc = true;
                    break;
                }
            }

            return isc;
        }

        /// <summary>
        /// Hides each action button and the outCard button, so none stays shown after an automatic
        /// choice.
        /// </summary>
        private void closeMoving()
        {
            WindowShows.peng.SetActive(false);
            WindowShows.gangm.SetActive(false);
            WindowShows.ganga.SetActive(false);
            WindowShows.gangz.SetActive(false);
            WindowShows.ting.SetActive(false);
            WindowShows.qi.SetActive(false);
            WindowShows.hu.SetActive(false);
            WindowShows.jygang.SetActive(false);
            WindowShows.outCard.SetActive(false);
        }

    }

}
