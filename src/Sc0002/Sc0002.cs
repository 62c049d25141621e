/*
 * Signs a player in against the game server in two halves: login sends the request through the
 * shared Pomelo client, and its callback only parses the reply into the static reply field and
 * raises isReply. Update polls that flag each frame and does the rest, so AppData, PlayerPrefs and
 * the scene change are all touched from Update.
 */
using LitJson;
using Pomelo.DotNetClient;
using SimpleJson;
using UnityEngine;
using Lantatix.Model;
using Lantatix.Utils;

namespace Lantatix.Sc0002
{
    /// <summary>
    /// Sign-in screen: fills the inputs from the saved player, connects, and sends the login; the
    /// reply only raises flags, and Update copies it into AppData and loads the lobby.
    /// </summary>
    public class Sc0002 : MonoBehaviour
    {
        private PomeloClient pclient;
        public UIInput inputUsername;
        public UIInput inputPassword;
        public UILabel labelInfo;
        private static JsonData reply;
        private static bool isReply;

        void Start()
        {
            PomeloClientUtils.macUrl = SystemInfo.deviceUniqueIdentifier;
            AppUser user = InitDataUtil.ReadData2PlayerPrefs();
            // A registType of 1 is cleared, and the saved name and password are not filled in this
            // time; any other value fills them when a saved player exists.
            if (AppData.registType == 1)
            {
                AppData.registType = 0;
            }
            else if (user != null)
            {
                inputUsername.text = user.username;
                inputPassword.text = PlayerPrefs.GetString("password");
            }
            PomeloClientUtils.CreatePclient();
        }

        void Update()
        {
            if (isReply)
            {
                // The flag is lowered before the reply is read, so each reply is handled in one
                // frame only.
                isReply = false;
                if ((int)reply["code"] == Code.OK)
                {
                    AppData.username = (string)reply["username"];
                    AppData.password = (string)reply["password"];
                    AppData.nickname = (string)reply["nickname"];
                    AppData.level = (int)reply["level"];
                    AppData.roleId = (int)reply["roleId"];
                    AppData.douNum = (int)reply["douNum"];
                    AppData.playerId = (int)reply["playerId"];
                    // The saved AppUser holds neither level nor playerId; the password is also
                    // kept under its own PlayerPrefs key, which Start reads back.
                    InitDataUtil.WriteData2PlayerPrefs(JsonMapper.ToJson(new AppUser(AppData.username, AppData.password, AppData.nickname, AppData.roleId, AppData.douNum)));
                    PlayerPrefs.SetString("password", AppData.password);
                    Application.LoadLevel("Sc0003");
                }
                else
                {
                    labelInfo.text = (string)reply["info"];
                }
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }

        private void onLogin()
        {
            // Only the trimmed name must be non-empty; the password may be empty and is sent
            // untrimmed.
            if (inputUsername.text.Trim() == string.Empty)
            {
                labelInfo.text = "请输入用户名";
                return;
            }
            login(inputUsername.text.Trim(), inputPassword.text);
        }

        private void onQuick()
        {
            // Quick login sends the device identifier read in Start as the username, with an empty
            // password.
            login(PomeloClientUtils.macUrl, string.Empty);
        }

        private void login(string username, string password)
        {
            pclient = PomeloClientUtils.getPclient();
            JsonObject msg = new JsonObject();
            msg.Add("username", username);
            msg.Add("password", password);
            msg.Add("sid", AppData.sid);
            msg.Add("playerId", 0);
            pclient.request("connector.entryHandler.login", msg, (data) =>
            {
                reply = JsonMapper.ToObject(data.ToString());
                isReply = true;
            });
        }
    }
}
