/*
 * Keeps one shared Pomelo client for the whole app in static fields. CreatePclient connects to
 * host and port, asks the gate.gateHandler.queryEntry route for an entry point, stores the
 * returned sid, drops that first connection and opens a new client to the returned host and port,
 * setting isConnected and isLJ once it connects. getPclient creates the client lazily,
 * DisconnectPclient tears it down and clears the flags, and the other statics hold settings and
 * messages shared with other code.
 */
using System;
using Pomelo.DotNetClient;
using LitJson;
using SimpleJson;

namespace Lantatix.Utils
{
    /// <summary>
    /// Pomelo Client Utils
    /// </summary>
    public class PomeloClientUtils
    {
        public static string userName = string.Empty;
        public static SimpleJson.JsonObject users;
        public static int maxReconnectCount = 100;
        public static string DisTip = string.Empty;

        public const int version = 10;
        public const string versionName = "1.7";

        public static int status = 100;
        //手机号码验证说明
        public static string resMsg = "手机号码涉及到领奖时的身份认证，请务必填写准确";
        //比赛说明
        public static string matchMsg = "比赛火热进行中！智能手机哦！";
        //腾讯必填域名
        public static string realmName = "game.example";
        public static string host = "127.0.0.1";

        //服务器端口
        private static int port = 3015;
        /// <summary>
        /// CreatePclient replaces this in stages (first client, then null, then the client for the
        /// returned address), so code reading it between callbacks can see any of the three.
        /// </summary>
        public static PomeloClient pclient;

        public static bool isConnected = false;


        /// <summary>
        /// Host, port and sid from the latest queryEntry reply; written on each successful reply
        /// and not cleared by DisconnectPclient.
        /// </summary>
        private static string backHost;
        private static int backPort;
        private static string backSid;

        private static bool isMutualDis = false;

        public static string macUrl = string.Empty;
        public static int phoneType = 2;//1表示iOS手机 2表示Android手机 3表示未知手机

        public static bool isLJ = false;

        public PomeloClientUtils()
        {

        }

        public static void CreatePclient()
        {
            // An existing client is disposed and dropped first, and the finally block nulls it
            // even if Dispose throws, so the check below finds null and builds a fresh client.
            if (pclient != null)
            {
                try
                {
                    pclient.Dispose();
                }
                catch (Exception)
                {
                    Debuger.Log("------------->>>exception.....");
                }
                finally
                {
                    pclient = null;
                    Debuger.Log("------------->>>finally ");
                }
            }
            try
            {
                if (pclient == null)
                {
                    pclient = new PomeloClient(host, port);
                    JsonObject userMessage = new JsonObject();
                    pclient.connect(null, (data) =>
                    {
                        Debuger.Log("isconnected--------------" + pclient.isConnected());

                        pclient.request("gate.gateHandler.queryEntry", userMessage, (result) =>
                        {
                            object code = null;

                            if (result.TryGetValue("code", out code))
                            {
                                // A reply whose code equals Code.FAIL, or one with no code at all,
                                // changes nothing and leaves pclient on the first connection.
                                if (Convert.ToInt32(code) == Code.FAIL)
                                {
                                    return;
                                }
                                // The first connection is closed and cleared before switching; if
                                // the reply lacks host or port, pclient stays null until
                                // getPclient or CreatePclient runs again.
                                pclient.disconnect();
                                pclient = null;
                                object host, port, sid;
                                if (result.TryGetValue("sid", out sid))
                                {
                                    AppData.sid = sid.ToString();
                                    backSid = sid.ToString();
                                    Debuger.Log("sid--" + sid);
                                }
                                if (result.TryGetValue("host", out host) && result.TryGetValue("port", out port))
                                {

                                    backHost = host.ToString();
                                    backPort = int.Parse(port.ToString());
                                    pclient = new PomeloClient(backHost, backPort);

                                    pclient.connect(null, (obj) =>
                                    {

                                        Debuger.Log("Connection success! ");
                                        // Both flags become true only here, when the second
                                        // connection reports success.
                                        isConnected = true;
                                        isLJ = true;

                                    });


                                }
                                // The reply is re-parsed with LitJson from its string form so its
                                // info text can replace resMsg.
                                JsonData reply = JsonMapper.ToObject(result.ToString());
                                resMsg = (string)reply["info"];
                            }
                        });


                    });
                }
            }
            catch (Exception)
            {
                Debuger.Log("e.....");
            }

        }


        public static void DisconnectPclient()
        {

            try
            {
                // Only a live connection is torn down; with pclient null or already disconnected,
                // nothing changes, including the flags.
                if (pclient != null && pclient.isConnected())
                {
                    isMutualDis = true;
                    pclient.Dispose();
                    Debuger.Log("isconnected--------------" + pclient.isConnected());
                    pclient = null;
                    isConnected = false;
                    isLJ = false;
                }
            }
            catch (Exception)
            {

                Debuger.Log("Exception...143...");
            }


        }

        public static PomeloClient getPclient()
        {
            // Creates a client only when none exists, and returns whatever pclient holds right
            // after CreatePclient, which can be the first connection rather than the final one.
            if (pclient == null)
            {
                try
                {
                    CreatePclient();
                }
                catch (Exception)
                {

                    Debuger.Log("Exception...156...");
                }
            }


            return pclient;
        }

        public static void ChangeStatus(int status_)
        {
            status = status_;
        }


    }
}
