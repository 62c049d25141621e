/*
 * Sizes the clip areas of three list panels and a chat panel to the current screen once, at start.
 * The list panels come from objects shared through IniFriendData, and the chat panel is found by
 * name. Each rectangle is scaled by the screen's ratio to a 617 by 383 reference.
 */
using UnityEngine;
using Pomelo.DotNetClient;
using LitJson;
using SimpleJson;
using Lantatix.Utils;
using Lantatix.Model;

namespace Lantatix.Sc0006
{
    public class WindowManer : MonoBehaviour
    {
        UIPanel uiPanelList1;
        UIPanel uiPanelList2;
        UIPanel uiPanelList3;
        UIPanel panelChatContents;
        void Start()
        {
            // The three IniFriendData objects must already be assigned when this Start runs, or
            // GetComponent is called on nothing and Start stops here.
            uiPanelList1 = IniFriendData.goPanelList1.GetComponent<UIPanel>();
            uiPanelList2 = IniFriendData.goPanelList2.GetComponent<UIPanel>();
            uiPanelList3 = IniFriendData.goPanelList3.GetComponent<UIPanel>();
            panelChatContents = GameObject.Find("PanelChatContents").GetComponent<UIPanel>();

            // X and width use sw and y and height use sh, so the rectangles stretch with the
            // aspect ratio; at 1234 by 766, sw and sh are both 2.
            float sw = Screen.width / 617f;
            float sh = Screen.height / 383f;

            uiPanelList1.clipRange = new Vector4(0f, -20000f * sh, 470000f * sw, 220000f * sh);
            uiPanelList2.clipRange = new Vector4(0f, -20000f * sh, 470000f * sw, 220000f * sh);
            uiPanelList3.clipRange = new Vector4(0f, -20000f * sh, 470000f * sw, 220000f * sh);
            panelChatContents.clipRange = new Vector4(0f, 22500f * sh, 470000f * sw, 175000f * sh);

            Debuger.Log(Screen.width + " " + Screen.height);
        }
    }
}
