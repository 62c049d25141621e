/*
 * Sets the PanelGg panel's clip range at start, scaled by the screen size against a 648 by 383
 * reference.
 */
using UnityEngine;
using Lantatix.Sc0003;

namespace Lantatix.Sc0003
{
    public class PanelStretchMy : MonoBehaviour {

        private UIPanel panelPlaceList;

        private UIPanel panelGg;
    
        // Use this for initialization
        void Start () {
            panelGg = GameObject.Find("PanelGg").GetComponent<UIPanel>();
            float WidthScale = Screen.width / 648f;
            float HeightScale = Screen.height / 383f;
            // On a 1296-wide screen WidthScale is 2, so x becomes -12000.
            panelGg.clipRange = new Vector4(-6000 * WidthScale, 87000 * HeightScale, 260000 * WidthScale, 20000 * HeightScale);
            Debuger.Log(Screen.width +" "+ Screen.height);
        }
    }
}
