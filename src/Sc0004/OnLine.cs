/*
 * Holds two scene handlers. One returns to scene Sc0003. The other asks the server to show the
 * hall for AppData.multiple and reads the code in the reply.
 */
using LitJson;
using Pomelo.DotNetClient;
using Lantatix.Sc0004;
using Lantatix.Utils;
using SimpleJson;
using UnityEngine;


namespace Lantatix.Sc0004
{
    public class OnLine : MonoBehaviour {

        private PomeloClient pclient;

        private static System.Action<JsonObject> mClick;
    
	
        // Use this for initialization
        void Start () {

        }
	
        // Update is called once per frame
        void Update () {
    

        }

        private void onBack()
        {
            Application.LoadLevel("Sc0003");
        }

        private void enter()
        {
            pclient = PomeloClientUtils.getPclient();
            JsonObject arg = new JsonObject();
            arg.Add("hallId", AppData.multiple);

            pclient.request("area.hallHandler.showHall", arg, (JsonObject data) =>
                {
                    string jsonStr = data.ToString();
                    Debug.Log(jsonStr);

                    // The SimpleJson reply is turned into text and parsed again with LitJson so
                    // its code field can be read as an int; the OK branch does nothing.
                    JsonData jd = LitJson.JsonMapper.ToObject(jsonStr);
                    if ((int)jd["code"] == Code.OK)
                    {

                    }

                    return;
                }
            );
            
        }
    }
}
