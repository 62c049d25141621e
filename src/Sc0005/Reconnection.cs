/*
 * Keeps a network client alive and puts the player back into a running game. Every 8 seconds
 * Update asks PomeloClientUtils to create a fresh client, and when PomeloClientUtils.isLJ is
 * raised it logs in with the credentials held in AppData. A successful login leads to
 * whetherEntry, then entryDesk, then the scene load, as a chain of server requests. The network
 * callbacks only store data and set flags, and Update reads those flags and clears each one before
 * acting on it. That gives each reply one action: entering the desk or loading scene "Sc0005".
 */
using UnityEngine;
using System;
using Pomelo.DotNetClient;
using SimpleJson;
using LitJson;
using Lantatix.Utils;

namespace Lantatix.Sc0005
{
    public class Reconnection : MonoBehaviour
    {
        /// <summary>
        /// Fetched again from PomeloClientUtils before each request, so it always points at the
        /// client made by the latest CreatePclient call.
        /// </summary>
        private PomeloClient pclient;

        private int hallId;
        private int model;
        /// <summary>
        /// Holds a placeholder until a code 100 reply overwrites it, and entryDesk only runs after
        /// that reply.
        /// </summary>
        private string deskNum = "00000";
        /// <summary>
        /// Set by a network callback and cleared by Update, which then calls entryDesk once.
        /// </summary>
        private bool isWhetherEntry;
        /// <summary>
        /// Set when the final entryDesk reply returns Code.OK, and Update then loads the scene.
        /// </summary>
        private bool isPass;

        /// <summary>
        /// Any code that sets this restarts the 8-second timer on the next Update, which delays the
        /// next reconnection.
        /// </summary>
        public static bool isRun;

        /// <summary>
        /// Scene time of the last reconnection or timer reset; it is static, so every instance
        /// shares one timer.
        /// </summary>
        public static float runTime = 0;
        void Start()
        {
            // If the scene started 0.5 s ago, the first reconnection happens at 8.5 s.
            runTime = Time.timeSinceLevelLoad;
            Debuger.Log("=========" + runTime);
            isRun = false;
        }

        // Update is called once per frame
        void Update()
        {
            // Set by the whetherEntry callback when code 100 names the desk the player sits at.
            if (isWhetherEntry)
            {
                isWhetherEntry = false;
                entryDesk();
            }
            if (isPass)
            {
                isPass = false;
                // This only runs after the last step of the entryDesk chain has succeeded.
                Application.LoadLevel("Sc0005");
            }
            if (PomeloClientUtils.isLJ)
            {
                // Cleared before login so each raised flag causes exactly one login request.
                PomeloClientUtils.isLJ = false;
                login();//连接
            }

            // Worked example: runTime 3.0 fires at 11.0 and sets runTime to 11.0, so the next call
            // comes at 19.0 or later.
            if (Time.timeSinceLevelLoad - runTime >= 8)
            {
                Debuger.Log("==================================" + Time.timeSinceLevelLoad);
                runTime = Time.timeSinceLevelLoad;
                reconnection();//每8秒执行一次
            }
            // This is checked after the timer, so a reset raised in the same frame as a
            // reconnection still pushes the next one out by 8 seconds.
            if (isRun)
            {
                isRun = false;
                runTime = Time.timeSinceLevelLoad;
            }
        }
        /// <summary>
        /// 重连
        /// </summary>
        private void reconnection()
        {
            // Only creates a client; the login waits until PomeloClientUtils.isLJ is seen in
            // Update.
            PomeloClientUtils.CreatePclient();
        }

        /// <summary>
        /// Sends the stored credentials, and on Code.OK copies the returned profile into AppData
        /// before checking for an unfinished game. Any other code is ignored, and exceptions raised
        /// while building or sending the request are swallowed.
        /// </summary>
        private void login()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject data = new JsonObject();
                data.Add("username", AppData.username);
                data.Add("password", AppData.password);
                data.Add("sid", AppData.sid);
                data.Add("playerId", AppData.playerId);
                pclient.request("connector.entryHandler.login", data, (JsonObject dataa) =>
                {
                    String userStr = dataa.ToString();
                    JsonData userJson = JsonMapper.ToObject(userStr);

                    if ((int)userJson["code"] == Code.OK)
                    {
                        // These overwrite the AppData fields, so the playerId used by the later
                        // requests is the one the server returned.
                        AppData.username = (String)userJson["username"];
                        AppData.password = (String)userJson["password"];
                        AppData.nickname = (String)userJson["nickname"];
                        AppData.level = (int)userJson["level"];
                        AppData.roleId = (int)userJson["roleId"];
                        AppData.douNum = (int)userJson["douNum"];
                        AppData.playerId = (int)userJson["playerId"];

                        //登录成功，判断是是否在桌子中对局
                        whetherEntry();
                    }
                });
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 判断是是否在桌子中对局
        /// </summary>
        private void whetherEntry()
        {
            // Asks the server whether the player is seated at a table. Only code 100 acts; OK (not
            // in a game) and any other code leave the flags unset.
            try
            {
                pclient = PomeloClientUtils.getPclient();

                JsonObject data = new JsonObject();
                data.Add("playerId", AppData.playerId);

                pclient.request("area.playerHandler.whetherEntry", data, (JsonObject dataa) =>
                {
                    String userStr = dataa.ToString();
                    Debuger.Log(userStr);
                    JsonData userJson = JsonMapper.ToObject(userStr);

                    if ((int)userJson["code"] == Code.OK)
                    {
                        //没有在对局中
                    }
                    else if ((int)userJson["code"] == 100)
                    {

                        // Code 100 means a game is in progress. The seat fields are stored before
                        // the flag that lets Update read them, because entryDesk needs all three.
                        hallId = (int)userJson["hallId"];
                        model = (int)userJson["model"];
                        deskNum = (string)userJson["deskNum"];
                        isWhetherEntry = true;
                    }

                });
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Rejoins the table saved by whetherEntry. It calls changeArea with the saved hallId, and
        /// when changeFlag equals Code.OK it must also call entryArea before entryDesk. Otherwise
        /// it goes straight to entryDesk. Both paths send the same desk payload.
        /// </summary>
        private void entryDesk()
        {
            try
            {
                pclient = PomeloClientUtils.getPclient();
                JsonObject data = new JsonObject();
                data.Add("targetHid", hallId);
                data.Add("playerId", AppData.playerId);


                pclient.request("area.playerHandler.changeArea", data, (JsonObject dataa) =>
                {
                    String userStr = dataa.ToString();
                    Debuger.Log(userStr);
                    JsonData userJson = JsonMapper.ToObject(userStr);

                    if ((int)userJson["code"] == Code.OK)
                    {

                        // Only this branch sends the entryArea request; the else branch skips it.
                        if ((int)userJson["changeFlag"] == Code.OK)
                        {
                            /*-----------------请求进入厅-------------------*/
                            JsonObject hall = new JsonObject();
                            hall.Add("playerId", AppData.playerId);
                            hall.Add("nickname", AppData.nickname);

                            // Sends playerId and nickname; only a Code.OK reply moves on to the
                            // desk request, and any other reply ends the chain silently.
                            pclient.request("area.playerHandler.entryArea", hall, (JsonObject data2) =>
                            {
                                String s = data2.ToString();
                                JsonData entryAreaJson = JsonMapper.ToObject(s);

                                if ((int)entryAreaJson["code"] == Code.OK)
                                {
                                    /*---------进入员场----------*/
                                    pclient = PomeloClientUtils.getPclient();
                                    // The payload uses hallId, model and deskNum from the code 100
                                    // reply, plus a fixed zpFlag of 1.
                                    JsonObject desk = new JsonObject();
                                    desk.Add("hallId", hallId);
                                    desk.Add("model", model);
                                    desk.Add("deskNum", deskNum);
                                    desk.Add("playerId", AppData.playerId);
                                    desk.Add("zpFlag", 1);
                                    pclient.request("area.playerHandler.entryDesk", desk, (JsonObject data3) =>
                                    {
                                        String userStr2 = data3.ToString();
                                        JsonData userJson2 = JsonMapper.ToObject(userStr2);

                                        if ((int)userJson2["code"] == Code.OK)
                                        {
                                            // This callback only sets the flag, and Update
                                            // performs the scene load.
                                            isPass = true;

                                        }
                                        else
                                        {

                                        }


                                    });/*-----请求进入员场*/


                                }

                            });/*------请求进入厅-------*/


                        }
                        else
                        {
                            /*---------进入员场----------*/
                            pclient = PomeloClientUtils.getPclient();
                            // Built exactly like the payload in the entryArea branch, so keep the
                            // two in step when changing either one.
                            JsonObject desk = new JsonObject();
                            desk.Add("hallId", hallId);
                            desk.Add("model", model);
                            desk.Add("deskNum", deskNum);
                            desk.Add("playerId", AppData.playerId);
                            desk.Add("zpFlag", 1);
                            pclient.request("area.playerHandler.entryDesk", desk, (JsonObject data3) =>
                            {
                                String userStr2 = data3.ToString();
                                JsonData userJson2 = JsonMapper.ToObject(userStr2);

                                if ((int)userJson2["code"] == Code.OK)
                                {
                                    // Same result as the other path; a non-OK code leaves isPass
                                    // false and no retry follows except through a later
                                    // reconnection and login.
                                    isPass = true;

                                }
                                else
                                {

                                }


                            });/*-----请求进入员场*/
                        }



                    }

                });
            }
            catch (Exception ex)
            {
            }

        }
    }
}
