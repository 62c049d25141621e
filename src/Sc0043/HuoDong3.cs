/*
 * Handles the points-exchange page. Its buttons load the exchange or mall scene, or show the
 * points needed for each top-up amount, read from MenuButton.hd.
 */
using UnityEngine;
using Lantatix.Sc0036;
namespace Lantatix.Sc0043
{
    public class HuoDong3 : MonoBehaviour
    {
        #region Unity method
        void Awake()
        {

        }
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
        #endregion
        #region public method
        void DuiHuanHuaFei()
        {
            Application.LoadLevel("Sc0033");
            Debuger.Log("DuiHuanHuaFei");
        }
        void ShuoMing()
        {
            InitWindows.dialogWindow5.SetActive(true);
            Debuger.Log("ShuoMing");
        }
        void DuiHuanJiFen()
        {
            // menuType is static, so it must be set before LoadLevel for the mall scene to read it
            // after loading.
            OnlineMall.menuType = 3;
            Application.LoadLevel("Sc0036");
            Debuger.Log("DuiHuanJiFen");
        }
        void Huafei10()
        {
            InitWindows.dialogWindow3.SetActive(true);
            // Until MenuButton's request fills hd, change10 and the other change fields keep their
            // default values.
            InitWindows.tipMsg3.text = MenuButton.hd.change10 + "积分可兑换10元";
            Debuger.Log("Huafei10");
        }
        void Huafei30()
        {
            InitWindows.dialogWindow3.SetActive(true);
            InitWindows.tipMsg3.text = MenuButton.hd.change30 + "积分可兑换30元";
            Debuger.Log("Huafei30");
        }
        void Huafei50()
        {
            InitWindows.dialogWindow3.SetActive(true);
            InitWindows.tipMsg3.text = MenuButton.hd.change50 + "积分可兑换50元";
            Debuger.Log("Huafei50");
        }
        void Huafei100()
        {
            InitWindows.dialogWindow3.SetActive(true);
            InitWindows.tipMsg3.text = MenuButton.hd.change100 + "积分可兑换100元";
            Debuger.Log("Huafei100");
        }
		void Close(){
			InitWindows.dialogWindow3.SetActive(false);
		}
        void Close1()
        {
            InitWindows.dialogWindow5.SetActive(false);
        }
        #endregion
        #region private method
        #endregion
    }
}
